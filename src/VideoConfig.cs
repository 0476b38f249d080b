/*
 * Holds the appliance and API endpoints as static properties, rebuilt from bbtConfig on every
 * read, plus static helpers that call some of them. Appliance URLs share the SERVER_VIDEO_URL
 * prefix, and API URLs use SERVER_API_IP on port 8081. Each helper sends one request through
 * ServerHelper and treats "01", "-1" and "ng" as failure. Instead of throwing, each returns a
 * fallback: false, an empty string, null, an empty JObject or "1%". Most failures are logged to a
 * dated log, but Get_LiveFlag swallows its errors without logging.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using Newtonsoft.Json.Linq;

namespace bbtPublic
{
    public class VideoConfig
    {

        /// <summary>
        /// Heartbeat base interval in seconds, kept as a string; StartRssTask adds 20 to it in
        /// SHVideoService and takes 5 from it in VideoService, so it must parse as an integer.
        /// </summary>
        public static string SERVER_Frequency = "40";

        private static string SERVER_VIDEO_URL
        {
            get
            {
                return "http://" + bbtConfig.vedioIp + "/" + (bbtConfig.vedioType == "" ? "" : bbtConfig.vedioType + "/");
            }
        }
        /// <summary>
        /// 启动录播任务
        /// </summary>
        public static string SERVER_START_TASK
        {
            get
            {
                return SERVER_VIDEO_URL + "startRecordTask";
            }
        }
        /// <summary>
        /// 结束录播任务
        /// </summary>
        public static string SERVER_STOP_TASK
        {
            get
            {
                return SERVER_VIDEO_URL + "stopRecordTask";
            }
        }
        /// <summary>
        /// 获取文件列表
        /// </summary>
        public static string SERVER_GET_FILE_LIST
        {
            get
            {
                return SERVER_VIDEO_URL + "getFileList";
            }
        }
        //检查一体机是否开机
        public static string SERVER_TellAlive
        {
            get
            {
                return SERVER_VIDEO_URL + "tellDESStillAlive";
            }
        }
        //获取直播url
        public static string SERVER_GET_Live_Url
        {
            get
            {
                return SERVER_VIDEO_URL + "getLiveUrl";
            }
        }
        //设置是否直播
        public static string SERVER_setLiveFlag
        {
            get
            {
                return SERVER_VIDEO_URL + "setLiveFlag";
            }
        }
        //查询是否直播
        public static string SERVER_getLiveFlag
        {
            get
            {
                return SERVER_VIDEO_URL + "getLiveFlag";
            }
        }
        //设置上传参数
        public static string SERVER_setUploadParam
        {
            get
            {
                return SERVER_VIDEO_URL + "setUploadParam";
            }
        }
        //获取文件信息
        public static string SERVER_getFileInfo
        {
            get
            {
                return SERVER_VIDEO_URL + "getFileInfo";
            }
        }
        //文件上传进度查询
        public static string SERVER_FileUploadDegree
        {
            get
            {
                return SERVER_VIDEO_URL + "queryFileUploadDegree";
            }
        }
        /// <summary>
        /// Posts strBoolType as the raw body. Only "01" is logged; "-1" and "ng" fail silently.
        /// Every other reply, including an empty or null one, counts as success. The catch logs the
        /// whole base URL rather than just the IP.
        /// </summary>
        public static bool Set_LiveFlag(string strBoolType)
        {
            try
            {
                //声明助手
                ServerHelper mySer = new ServerHelper();
                string strR= mySer.PostData_2(SERVER_setLiveFlag, strBoolType);

                if (strR == "01")
                {
                    LogText logTxt = new LogText(System.DateTime.Now.ToString("yyyy-MM-dd"));
                   
                    logTxt.ErrWriter("设置录播主机是否开启直播失败,可能是IP：" + bbtConfig.vedioIp.Trim() + "  的网络不稳定，请检查！");

                    return false;
                }
                if (strR == "-1" || strR == "ng")
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogText logTxt = new LogText(System.DateTime.Now.ToString("yyyy-MM-dd"));

                logTxt.ErrWriter(ex, "设置录播主机是否开启直播失败,可能是IP：" + SERVER_VIDEO_URL + "  的网络不稳定，请检查！");
                return false;
            }
        }

        /// <summary>
        /// 查询是否直播模式
        /// </summary>
        /// <returns></returns>
        public static string Get_LiveFlag()
        {
            try
            {
                //声明助手
                ServerHelper mySer = new ServerHelper();
                //请求地址
                string strR = mySer.GetHttp(SERVER_getLiveFlag);

                // Returns the raw reply text on success, so callers parse it themselves. Any
                // exception gives an empty string with nothing logged.
                if (strR == "01")
                {
                    return "";
                }
                if (strR == "-1" || strR == "ng")
                {
                    return "";
                }
                return strR;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 获取文件信息
        /// </summary>
        /// <param name="strGuid"></param>
        /// <returns></returns>
        public static JObject Get_FileInfo(string strGuid)
        {
            // There are three outcomes. An empty or "01" reply gives null. No matching guid, or
            // anything that throws, gives an empty JObject. Otherwise the matching object is
            // returned. strGuid is compared untrimmed against the trimmed reply guid, so an
            // argument with surrounding spaces never matches.
            JObject Jobj = new JObject();
            try
            {
                //声明助手
                ServerHelper mySer = new ServerHelper();
                //生成json对象
                Json json = new Json();

                json.Add("guid", strGuid);

                //请求地址
                string strR = mySer.PostData(SERVER_getFileInfo, json.Value.ToString());

                if (string.IsNullOrEmpty(strR))
                {
                    return null;
                }
                if (strR == "01")
                {
                    return null;
                }
                //装换json
                // An array reply gives the entry whose guid is the one requested.
                JToken reply = JToken.Parse(strR);
                JObject j = (JObject)(reply is JArray ? reply.FirstOrDefault(f => f["guid"]?.ToString().Trim() == strGuid) ?? new JObject() : reply);

                // A single-object reply must itself carry the requested guid, otherwise the empty
                // JObject is returned. In an array reply, an element that is not an object makes
                // the cast above throw into the catch.
                if (j["guid"] != null && j["guid"].ToString().Trim() == strGuid)
                {
                    Jobj = j;
                }
            }
            catch (Exception ex)
            {
                LogText logTxt = new LogText(System.DateTime.Now.ToString("yyyy-MM-dd"));
                logTxt.ErrWriter(ex);
                return new JObject();
            }

            return Jobj;
        }

        /// <summary>
        /// 文件上传进度查询
        /// </summary>
        /// <param name="strGuid"></param>
        /// <returns></returns>
        public static string Get_Degree(string strGuid)
        {
            string strReturn = "";
            try
            {
                //声明助手
                ServerHelper mySer = new ServerHelper();
                //生成json对象
                Json json = new Json();

                json.Add("guid", strGuid);

                //请求地址
                string strR = mySer.PostData_3(SERVER_FileUploadDegree, json.Value.ToString());

                // Every failure, including an exception, reports "1%" rather than an error. A
                // successful reply is returned as raw text without being parsed, and it is sent
                // through PostData_3, unlike the other helpers.
                if (string.IsNullOrEmpty(strR) || strR == "01" || strR == "-1" || strR == "ng")
                {
                    return "1%";
                }

                strReturn = strR;
            }
            catch (Exception ex)
            {
                LogText logTxt = new LogText(System.DateTime.Now.ToString("yyyy-MM-dd"));
                logTxt.ErrWriter(ex);
                return "1%";
                
            }

            return strReturn;
        }

        /// <summary>
        /// 开始录播任务后查询录播状态
        /// </summary>
        public static string SERVER_getRecordStatus
        {
            get
            {
                return SERVER_VIDEO_URL + "getRecordStatus";
            }
        }
        /// <summary>
        /// 设置录播模式
        /// </summary>
        public static string SERVER_setRecordMode
        {
            get
            {
                return SERVER_VIDEO_URL + "setRecordMode";
            }
        }
        /// <summary>
        /// 查询录播模式
        /// </summary>
        public static string SERVER_getRecordMode
        {
            get
            {
                return SERVER_VIDEO_URL + "getRecordMode";
            }
        }
        /// <summary>
        /// 获取广播预览地址
        /// </summary>
        public static string SERVER_getPreviewUrl
        {
            get
            {
                return SERVER_VIDEO_URL + "getPreviewUrl";
            }
        }
        /// <summary>
        /// 获取微课IP
        /// </summary>
        public static string SERVER_API_IP
        {
            get
            {
                // Falls back to the fixed address only when apiIp is null; an empty apiIp is kept
                // as it is.
                return bbtConfig.apiIp ?? "203.0.113.20";
            }
        }

        #region 直播流地址（通用推流地址）
        /// <summary>
        /// 获取直播流地址
        /// </summary>
        public static string SERVER_GET_FTP_Address
        {
            get
            {
                return "http://" + SERVER_API_IP + ":8081/ecp/bbt/videoRecordFtpPath";
            }
        }

        #endregion


        #region 记录播放
        /// <summary>
        /// 获取视频服务列表
        /// </summary>
        public static string SERVER_VIDEO_RECORD
        {
            get
            {
                // Read on every access, so a changed apiIp applies to the next request.
                // SHVideoService copies this value only once, at construction, into
                // uploadedMethod.
                return "http://" + SERVER_API_IP + ":8081/ecp/bbt/videoRecordService";
            }
        }
        #endregion

        /// <summary>
        /// 校验一体机网线是否连接IP好i域名，有些录播主机IP地址连服务器
        /// </summary>
        /// <param name="strIpOrDName"></param>
        /// <returns></returns>
        public static bool PingIp(string strIpOrDName)
        {
            // Sends one ICMP echo with a 120 ms timeout, so a reachable host that answers more
            // slowly counts as unreachable. A null or empty name returns false without pinging. An
            // unresolvable name or other error is logged and gives false.
            try
            {
                if (string.IsNullOrEmpty(strIpOrDName))
                {
                    return false;
                }

                PingReply pr;
                using (Ping ping = new Ping())
                {
                    //使用 ping 去请求ip
                    pr = ping.Send(strIpOrDName, 120);
                }

                // Any status other than Success, such as TimedOut, gives false.
                if (pr.Status == IPStatus.Success)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogText logTxt = new LogText(System.DateTime.Now.ToString("yyyy-MM-dd"));

                logTxt.ErrWriter(ex, "一体机连接失败:PingIp");
                return false;
            }
        }


    }
}

/*
 * Drives a recording device over HTTP through ServerHelper. The constructor fetches FTP connection
 * details and the upload method. StartRssTask sends these with a fresh hyphenless GUID and a file
 * name to start a recording. On a "1000" reply it stores the task id and data and starts a
 * thread-pool timer that keeps calling TellDESStillAlive, and a successful StopTask disposes that
 * timer. VideoRecord_Insert reports the recording using the UgID and FileName from the last start,
 * so it relies on StartRssTask having run first. Most failures are written to a daily LogText and
 * turned into false, "", null or an empty array instead of being thrown.
 */
using System;
using System.Text;
using System.Web;
using Newtonsoft.Json.Linq;
using System.Threading;

namespace bbtPublic
{
    public class VideoService : VideoInterface
    {

        #region private local variable

        private string _taskId = "";//任务编号
        private string _vodId = "";//流水号
        private string _FTP_IP = "";//FTP站IP
        private string _FTP_Port = "";//FTP站端口
        private string _FTP_User = "";//FTP站用户
        private string _FTP_PassWord = "";//FTP站密码
        private string _uploadedMethod = "";//上传方式
        private string _UgID = "";//文件编号
        private string _FileName = "";//文件名

        /// <summary>
        /// Holds the parsed returnData from the last successful start reply, or null when that
        /// reply had none. StopTask does not clear it.
        /// </summary>
        private JObject _returnData = null;//返回的数据
        /// <summary>
        /// Created on a successful start and disposed on a successful stop, or when a later
        /// successful start replaces it.
        /// </summary>
        private Timer Minute_Timer;

        #endregion


        #region public method

        public string TaskId
        {
            get
            {
                return _taskId;
            }
            set
            {
                _taskId = value;
            }
        }

        public string vodId
        {
            get
            {
                return _vodId;
            }
            set
            {
                _vodId = value;
            }
        }


        public string FTP_IP
        {
            set
            {
                _FTP_IP = value;
            }
            get
            {
                return _FTP_IP;
            }
        }

        public string FTP_Port
        {
            set
            {
                _FTP_Port = value;
            }
            get
            {
                return _FTP_Port;
            }
        }

        /// <summary>
        /// 获取FTP的URL
        /// </summary>
        public string FTP_URL
        {
            // Joins the trimmed IP with the port as stored. IP "h" with port "21" gives "h:21", an
            // empty port gives just "h", and an empty IP with port "21" gives ":21". StartRssTask
            // only checks this result for emptiness.
            get
            {
                string strValue = "";
                if (FTP_IP.Trim() != "")
                {
                    strValue = FTP_IP.Trim();
                }

                if (FTP_Port.Trim() != "")
                {
                    strValue = strValue + ":" + FTP_Port;
                }

                return strValue;
            }
        }

        public string FTP_User
        {
            set
            {
                _FTP_User = value;
            }
            get
            {
                return _FTP_User;
            }
        }

        public string FTP_PassWord
        {
            set
            {
                _FTP_PassWord = value;
            }
            get
            {
                return _FTP_PassWord;
            }
        }

        public string uploadedMethod
        {
            set
            {
                _uploadedMethod = value;
            }
            get
            {
                return _uploadedMethod;
            }
        }

        public string UgID
        {
            set
            {
                _UgID = value;
            }
            get
            {
                return _UgID;
            }
        }

        public string FileName
        {
            set
            {
                _FileName = value;
            }
            get
            {
                // The name is stored untrimmed but trimmed on every read, so it is sent and
                // reported without surrounding spaces.
                return _FileName.Trim();
            }
        }

        /// <summary>
        /// 返回的所有数据
        /// </summary>
        public JObject returnData
        {
            set
            {
                _returnData = value;
            }
            get
            {
                return _returnData;
            }
        }

        #endregion


        /// <summary>
        /// Construction makes network calls. If GetFTP_Data fails it only logs, which leaves the
        /// FTP fields empty, so a later StartRssTask stops at its parameter check without
        /// contacting the device.
        /// </summary>
        public VideoService()
        {
            //获取获取FTP参数
            GetFTP_Data();

            //获取一体机录制URL
            Get_uploadedMethodURL();
        }



        /// <summary>
        /// 通知服务器已经激活
        /// </summary>
        /// <returns>bool</returns>
        public bool TellDESStillAlive()
        {
            // Used directly and as the timer callback. The result is true only for the exact reply
            // "ok". Exceptions are logged rather than thrown, so a failed ping does not escape
            // from the timer callback.
            bool Value = false;
            try
            {
                //访问服务器
                ServerHelper JSONHelper = new ServerHelper();
                string frequency = VideoConfig.SERVER_Frequency;
                // The configured frequency string is the request body. The same value also sets
                // the timer period in StartRssTask.
                string strReturn = JSONHelper.PostData(VideoConfig.SERVER_TellAlive, frequency);
                if (strReturn == "01")//通讯出错
                {
                    return false;
                }
                else if (strReturn == "ok")
                {
                    Value = true;
                }
                else
                {
                    Value = false;
                }
            }
            catch (Exception ex)
            {
                LogText log = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                log.ErrWriter(ex);
                Value = false;
            }

            return Value;
        }

        /// <summary>
        ///通知服务器开始启动录制微课
        /// </summary>
        /// <param name="strMessage">返回的上传结果 _returnData</param>
        /// <param name="strFimeName">自定义微课文件名称，为空时默认为当前的课程名</param>
        /// <returns></returns>
        public bool StartRssTask(string strFimeName, ref string strMessage)
        {
            // strMessage is assigned on every path, including the catch, so callers can always
            // show it alongside the boolean.
            bool bolReturn = false;

            try
            {
                ServerHelper JSONHelper = new ServerHelper();
                Json root = new Json();

                //获取唯一标识 GUID
                UgID = System.Guid.NewGuid().ToString().Replace("-", "");
                //设定文件名
                FileName = strFimeName == "" ? LoginInfo.CourseInfo["articleName"].ToString() : strFimeName;


                #region 参数有效性检查

                // UgID and FileName are already set when this check runs. An empty FTP address,
                // user, password or upload method ends the start before anything is sent to the
                // device.
                if (FTP_URL.Trim() == "" || FTP_User.Trim() == "" || FTP_PassWord.Trim() == "" || uploadedMethod.Trim() == "")
                {
                    //记录日志
                    LogText log2 = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                    log2.LogWriter("FTP服务不通", false);

                    strMessage = "网络连接不畅，请稍后再试!";
                    return false;
                }

                #endregion

                #region 带参数的启动接口

                // The body carries the new GUID, the file name, the FTP address and credentials,
                // and the upload method the constructor loaded.
                root.Add("guid", UgID);
                root.Add("fileName", FileName);
                root.Add("ftpAddr", FTP_URL);
                root.Add("ftpUser", FTP_User);
                root.Add("ftpPasswd", FTP_PassWord);
                root.Add("uploadedMethod", uploadedMethod);

                String Strreturn = JSONHelper.PostData_3(VideoConfig.SERVER_START_TASK, root.Value.ToString());
                // null, "", "01", "-1" and "ng" count as no usable reply. UgID and FileName are
                // cleared so that a later VideoRecord_Insert does not reuse this attempt's id and
                // name.
                if (Strreturn == null || Strreturn == "01" || Strreturn == "-1" || Strreturn == "ng" || Strreturn == "")
                {
                    UgID = "";
                    FileName = "";
                    //记录日志
                    LogText log2 = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                    log2.LogWriter("无法连接到IP：" + bbtConfig.vedioIp + " 的一体机;返回=" + Strreturn, false);

                    strMessage = "无法连接到IP：" + bbtConfig.vedioIp + " 的一体机";
                    bolReturn = false;
                }
                else
                {
                    // Any other reply is parsed as a JSON object. If it lacks returnCode, reading
                    // it throws, and the outer catch reports a failed connection.
                    JObject fileDes = JObject.Parse(Strreturn);

                    string strCode = fileDes["returnCode"].ToString();

                    //记录日志
                    LogText log = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                    log.LogWriter("启动录制一体机返回值：" + Strreturn, false);

                    // "1000" is the only success code. "6134" is reported as the device already
                    // recording, and any other code is logged and treated as a failed connection.
                    if (strCode == "1000")
                    {
                        bolReturn = true;
                        // returnData arrives as a string holding JSON, so it is parsed again here.
                        // TaskId takes its uuid, or "" when there is none.
                        if (fileDes["returnData"] != null && fileDes["returnData"].ToString() != "")
                        {
                            try
                            {
                                TaskId = JObject.Parse(fileDes["returnData"].ToString())["uuid"] == null ? "" : JObject.Parse(fileDes["returnData"].ToString())["uuid"].ToString();
                                returnData = JObject.Parse(fileDes["returnData"].ToString());
                            }
                            catch (Exception ex)
                            {
                                // If parsing fails, TaskId and returnData keep their earlier
                                // values and the start still counts as a success.
                                log.LogWriter("返回值：" + Strreturn + "; 解析启动接口返回数据报错", false);
                            }
                        }
                        else
                        {
                            // With no returnData, both are reset so that no task id from an
                            // earlier start survives.
                            TaskId = "";
                            returnData = null;
                        }
                        TimeSpan dueSpan = TimeSpan.FromSeconds(0);
                        // The timer fires at once and then every SERVER_Frequency minus 5 seconds;
                        // for example, "60" gives a ping every 55 seconds. "5" gives a zero
                        // period, which Timer treats as a single tick. A non-numeric value throws
                        // here, and the outer catch then returns false.
                        TimeSpan periodSpan = TimeSpan.FromSeconds(Convert.ToInt32(VideoConfig.SERVER_Frequency) - 5);

                        // A start made while an earlier timer exists disposes that timer first, so
                        // each instance keeps at most one keep-alive timer.
                        if (Minute_Timer != null) { Minute_Timer.Dispose(); }
                        Minute_Timer = new Timer(new TimerCallback(StillAlive), null, dueSpan, periodSpan);
                        Minute_Timer.Change(dueSpan, periodSpan);

                        strMessage = "开始录制";

                        // Usage is counted asynchronously through BeginInvoke with code "SK_0032".
                        // The start neither waits for it nor observes its outcome.
                        Delegate_Function_Action Function_Act = new Delegate_Function_Action(FunctionStatistic.Function_Action);
                        Function_Act.BeginInvoke("SK_0032", "微课录制", "0", null, null);  //以异步的方式启动
                    }
                    else if (strCode == "6134")
                    {
                        bolReturn = false;
                        strMessage = "一体机正在执行录制任务，无法再次启动录制任务！";
                    }
                    else
                    {
                        //记录日志
                        LogText log2 = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                        log2.LogWriter("连接一体机失败，返回值：" + Strreturn, false);
                        bolReturn = false;
                        strMessage = "连接一体机失败";
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                //记录日志
                LogText log2 = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                log2.ErrWriter(ex);

                // Any exception here, whether from JSON parsing or from converting the configured
                // frequency, reaches the caller as a failed device connection.
                strMessage = "连接一体机失败";
                bolReturn = false;
            }

            return bolReturn;
        }


        /// <summary>
        /// 通知服务器停止录制微课
        /// </summary>
        /// <returns></returns>
        public bool StopTask()
        {
            bool bolReturn = false;
            ServerHelper JSONHelper = new ServerHelper();

            // The stop request has no body.
            String strCode = JSONHelper.PostData(VideoConfig.SERVER_STOP_TASK);
            try
            {
                // Only the exact reply "1000" counts as stopped. Any other reply leaves the
                // keep-alive timer running.
                if (strCode == "1000")
                {
                    // The field still references the disposed timer. The next successful start
                    // disposes it again, which Timer permits.
                    if (Minute_Timer != null) { Minute_Timer.Dispose(); }
                    bolReturn = true;
                }
                else
                {
                    bolReturn = false;
                }
            }
            catch (Exception ex)
            {
                //记录日志
                LogText log2 = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                log2.ErrWriter(ex);

                bolReturn = false;
            }
            return bolReturn;
        }

        /// <summary>
        /// 获取录制视频列表
        /// </summary>
        /// <returns></returns>
        public JArray GetFileList()
        {
            try
            {
                ServerHelper JSONHelper = new ServerHelper();

                #region GET 方式
                // A communication error and the replies "-1", "ng" and "" all give null.
                String Strreturn = JSONHelper.GetUrltoHtml(VideoConfig.SERVER_GET_FILE_LIST);
                if (Strreturn == "01")
                {
                    return null;
                }
                else if (Strreturn == "-1" || Strreturn == "ng" || Strreturn == "")
                {
                    return null;
                }

                // The raw reply becomes the value of a Result property so that a bare JSON array
                // can go through JObject.Parse; for example, "[{...}]" becomes {"Result":[{...}]}.
                Strreturn = "{\"Result\":" + Strreturn + "}";
                JObject fileDes = JObject.Parse(Strreturn);

                string strStatus = fileDes["Result"].ToString();
                // A JSON null reply reads back as "" and gives null. An empty array reads as "[]"
                // and is returned as an empty JArray. A reply that is not an array fails the cast,
                // is caught and gives null.
                if (strStatus.Trim() != "")
                {
                    return (JArray)fileDes["Result"];
                }
                else
                {
                    return null;
                }

                #endregion


            }
            catch (Exception ex)
            {
                //记录日志
                LogText log2 = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                log2.ErrWriter(ex);

                return null;
            }
        }

        /// <summary>
        /// 获取直播的URL
        /// </summary>
        /// <returns></returns>
        public string GetLiveUrl()
        {
            try
            {
                ServerHelper JSONHelper = new ServerHelper();

                #region GET 方式
                String Strreturn = JSONHelper.GetUrltoHtml(VideoConfig.SERVER_GET_Live_Url);
                if (Strreturn == "01")
                {
                    return "";
                }
                else if (Strreturn == "-1" || Strreturn == "ng" || Strreturn == "")
                {
                    return "";
                }

                JObject fileDes = JObject.Parse(Strreturn);

                // The reply must be a JSON object with a url property. A missing url throws and is
                // caught, and an empty url gives "", the same as a failure.
                string strStatus = fileDes["url"].ToString();
                if (strStatus.Trim() != "")
                {
                    return fileDes["url"].ToString();
                }
                else
                {
                    return "";
                }

                #endregion


            }
            catch (Exception ex)
            {
                //记录日志
                LogText log2 = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                log2.ErrWriter(ex);

                return "";
            }
        }
        #region private method

        /// <summary>
        /// 获取一体机上传的URL：使用直接上传ftp的方式
        /// </summary>
        private void Get_uploadedMethodURL()
        {
            // The upload method is the configured SERVER_VIDEO_RECORD value. Get_video_List and
            // VideoRecord_Insert post to that same value as their endpoint.
            uploadedMethod = VideoConfig.SERVER_VIDEO_RECORD;
        }

        private void StillAlive(object state)
        {
            TellDESStillAlive();
        }

        #endregion

        #region 获取ftp站数据


        /// <summary>
        /// Only the first Result entry is read. An empty array throws at index 0 and is caught,
        /// which leaves the FTP fields unchanged.
        /// </summary>
        private void GetFTP_Data()
        {
            try
            {
                ServerHelper JSONHelper = new ServerHelper();
                Json rootsec = new Json();
                rootsec.Add("StreamingNo", System.Guid.NewGuid().ToString());
                rootsec.Add("TimeStamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                // An empty reply is not screened here. JObject.Parse then throws, and the
                // exception is logged.
                String Strreturn = JSONHelper.PostDataEx(VideoConfig.SERVER_GET_FTP_Address, rootsec);
                if (Strreturn == "01")
                {
                    return;
                }        //通讯出错
                else if (Strreturn == "-1" || Strreturn == "ng")
                {
                    return;
                }   //获取数据错误

                JObject fileDes = JObject.Parse(Strreturn);

                // An empty Result clears the IP, user and password, which makes the parameter
                // check in StartRssTask fail. The port keeps its earlier value.
                if (fileDes["Result"].ToString().Trim() != "")
                {
                    JArray apparray = (JArray)fileDes["Result"];
                    FTP_IP = apparray[0]["FtpUrl"].ToString().Trim();  //FTP站IP
                    FTP_Port = apparray[0]["FtpPort"].ToString().Trim();  //FTP站端口
                    FTP_User = apparray[0]["LoginName"].ToString().Trim();  //FTP站用户
                    FTP_PassWord = apparray[0]["Password"].ToString().Trim(); //FTP站密码

                }
                else
                {
                    FTP_IP = "";  //FTP站IP
                    FTP_User = "";  //FTP站用户
                    FTP_PassWord = "";  //FTP站密码
                }
            }
            catch (Exception ex)
            {
                //记录日志
                LogText log2 = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                log2.ErrWriter(ex);
            }
        }



        #endregion

        #region 教师助手客户端微课应用

        /// <summary>
        /// There are three possible outcomes. An empty or "01" reply gives null, a caught exception
        /// gives an empty JArray, and otherwise the Result array is returned, which is null when
        /// the reply has no Result property.
        /// </summary>
        public JArray Get_video_List(string courseListId)
        {
            JArray jArray = new JArray();
            try
            {
                ServerHelper JSONHelper = new ServerHelper();
                Json roots = new Json();
                // This serial number is the time to the second and can repeat within the same
                // second.
                roots.Add("StreamingNo", System.DateTime.Now.ToString("yyyyMMddHHmmss"));
                roots.Add("TimeStamp", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                roots.Add("Operation", "");
                // LoginInfo.userInfo must hold userAccount. Without it the lookup throws and an
                // empty array is returned.
                roots.Add("UserAccount", LoginInfo.userInfo["userAccount"].ToString());
                roots.Add("CourseListId", courseListId);
                roots.Add("IsCountSize", "2");

                // Operation "" with IsCountSize "2" goes to the same endpoint that
                // VideoRecord_Insert posts to with Operation "1".
                string str = JSONHelper.PostData(VideoConfig.SERVER_VIDEO_RECORD, roots);

                if (String.IsNullOrEmpty(str))
                {
                    return null;
                }
                else if (str == "01")
                {
                    return null;
                }

                JObject fileDes = JObject.Parse(str);

                jArray = (JArray)fileDes["Result"];
            }
            catch (Exception ex)
            {
                //记录日志
                LogText log2 = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                log2.ErrWriter(ex);
                return new JArray();
            }
            return jArray;
        }

        /// <summary>
        /// Reports the recording from the last StartRssTask. The stored UgID is the resource id,
        /// UgID plus ".mp4" is the file URL, and user and course fields come from LoginInfo.
        /// </summary>
        public bool VideoRecord_Insert()
        {
            // The result starts as true, so any parsed reply whose Status is not "1" counts as
            // success. Status "1", an empty or "01" reply, a missing Status or any other exception
            // gives false.
            bool Return = true;
            ServerHelper JSONHelper = new ServerHelper();
            Json roots = new Json();
            try
            {
                roots.Add("StreamingNo", DateTime.Now.ToString("yyyyMMddHHmmss"));
                roots.Add("TimeStamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                roots.Add("Operation", "1");
                roots.Add("ResId", UgID);
                roots.Add("ResName", FileName);
                roots.Add("UserAccount", LoginInfo.userInfo["userAccount"].ToString());
                roots.Add("CourseListId", LoginInfo.CourseInfo["articleId"].ToString());
                roots.Add("FileUrl", UgID + ".mp4");
                // Only the text before the first colon is sent, so "h:21" becomes "h". GetFTP_Data
                // stores the port separately.
                roots.Add("FtpUrl", FTP_IP.Split(':')[0].Trim());  //FTP站IP
                roots.Add("Resolution", "1");
                roots.Add("Duration", "");
                roots.Add("ResSize", "");
                roots.Add("CustId", LoginInfo.userInfo["custId"].ToString());
                // The user name is URL-encoded as UTF-8 before it goes into the JSON body.
                roots.Add("UserName", System.Web.HttpUtility.UrlEncode(LoginInfo.userInfo["userName"].ToString(), System.Text.Encoding.UTF8));
                roots.Add("UserId", LoginInfo.userInfo["userId"].ToString());
                roots.Add("VersionId", LoginInfo.CourseInfo["versionId"].ToString());
                roots.Add("GradeId", LoginInfo.CourseInfo["gradeId"].ToString());
                roots.Add("CourseId", LoginInfo.CourseInfo["courseId"].ToString());
                roots.Add("ProvinceCode", LoginInfo.userInfo["proviceCode"].ToString());
                roots.Add("CityCode", LoginInfo.userInfo["cityCode"].ToString());
                roots.Add("CountryCode", LoginInfo.userInfo["countryCode"].ToString());

                string str = JSONHelper.PostData(VideoConfig.SERVER_VIDEO_RECORD, roots);

                if (String.IsNullOrEmpty(str))
                {
                    return false;
                }
                else if (str == "01")
                {
                    return false;
                }
                JObject fileDes = JObject.Parse(str);

                string Status = fileDes["Status"].ToString();

                if ("1".Equals(Status.Trim()))
                {
                    Return = false;
                }
            }
            catch (Exception ex)
            {
                //记录日志
                LogText log2 = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                log2.ErrWriter(ex);
                Return = false;
            }
            return Return;
        }

        #endregion


        /// <summary>
        /// Queries the product info at the given address. The result is "版本号：" followed by the
        /// trimmed Version, or "" on any failure.
        /// </summary>
        public string Get_Version(string strIP)
        {
            string strReturn = "";
            try
            {
                //获取一体机版本号
                ServerHelper JSONHelper = new ServerHelper();
                string strUrl = "http://" + strIP + "//system//getProductInfo";

                // "01" is logged with a hint that the address may not belong to a device. "-1" and
                // "ng" return "" without logging.
                String Strreturn = JSONHelper.GetData(strUrl);
                if (Strreturn == "01")
                {
                    //记录日志
                    LogText log2 = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                    log2.ErrWriter("获取一体机版本号出错,可能是IP：" + strIP + "  不是一体机地址，请检查！");

                    return "";
                }
                else if (Strreturn == "-1" || Strreturn == "ng")
                {
                    return "";
                }

                JObject fileDes = JObject.Parse(Strreturn);


                // A missing Version throws and is caught, and an empty one gives "".
                if (fileDes["Version"].ToString().Trim() != "")
                {
                    strReturn = "版本号：" + fileDes["Version"].ToString().Trim();
                }
                else
                {
                    strReturn = "";
                }

            }
            catch (Exception ex)
            {
                //记录日志
                LogText log2 = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                log2.ErrWriter(ex, "获取一体机版本号出错");

                strReturn = "";
            }

            return strReturn;
        }

    }
}

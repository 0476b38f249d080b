/*
 * Drives a recording appliance over HTTP for one recording session at a time. StartRssTask posts a
 * start request with a fresh id and then starts a timer that keeps polling the appliance's alive
 * endpoint. StopTask posts the stop request for the same id, disposes that timer and queries the
 * recording status. UgID and FileName are set at start and later read by StopTask and
 * VideoRecord_Insert, so those calls only make sense after a successful start. Replies from
 * ServerHelper equal to "01", "-1", "ng", empty or null are treated as failure before any JSON
 * parsing, and a JSON "code" of "0" means success.
 */
using System;
using System.Text;
using System.ServiceProcess;
using System.Management;
using Microsoft.Win32;
using System.Threading;
using System.Security.Cryptography;

using System.Windows.Forms;
using System.Web;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography.X509Certificates;

namespace bbtPublic
{
    /// <summary>
    /// 视频服务
    /// </summary>
    /// 
    public class SHVideoService : VideoInterface
    {
        /// <summary>
        /// 当前taskId
        /// </summary>
        private string _taskId = "";

        /// <summary>
        /// Backing field of returnData. No method in this class sets it, so it stays null unless a
        /// caller assigns it through the property.
        /// </summary>
        private JObject _returnData=null;

        /// <summary>
        /// Upload target sent as "uploadedmethod" on start. The constructor fills it with the
        /// record-service URL, and StartRssTask refuses to start while it is blank.
        /// </summary>
        private string _uploadedMethod = "";

        /// <summary>
        /// Id of the current recording: the 32 hex digits of a new Guid with its dashes removed.
        /// StartRssTask sets it and clears it again when the start request fails at transport
        /// level.
        /// </summary>
        private string _UgID = "";

        private string _FileName = "";

        /// <summary>
        /// Heartbeat timer created by a successful start. Its callback runs on a thread-pool
        /// thread, not on the UI thread.
        /// </summary>
        private System.Threading.Timer Minute_Timer;

        /// <summary>
        /// 当前taskId
        /// </summary>
        public string TaskId
        {
            set { _taskId = value; }
            get { return _taskId; }
        }

        public JObject returnData
        {
            set { _returnData = value; }
            get { return _returnData; }
        }

        /// <summary>
        /// 当前视频上传方式
        /// </summary>
        public string uploadedMethod
        {
            set { _uploadedMethod = value; }
            get { return _uploadedMethod; }
        }
        
        public string UgID
        {
            set { _UgID = value; }
            get { return _UgID; }
        }

        public string FileName
        {
            set { _FileName = value; }
            // Reads are trimmed, so surrounding spaces in the stored value never reach callers.
            get { return _FileName.Trim(); }
        }
        


        /// <summary>
        /// 构造
        /// </summary>
        public SHVideoService()
        {
            //初始化上传方式
            Get_uploadedMethodURL();
        }


        /// <summary>
        /// 检查一体机是否开机
        /// </summary>
        /// <returns></returns>
        public bool TellDESStillAlive()
        {
            //声明返回值
            bool blnReturn = false;
            // Any reply other than "01" is parsed as JSON. A reply of "-1", "ng" or non-JSON text
            // therefore throws and ends in the catch with false. A "code" of "0" gives true and
            // every other code gives false. The same method is the body of the timer callback
            // through StillAlive.
            try
            {
                //声明助手
                ServerHelper mySer = new ServerHelper();
                
                //请求检查采集程序是否开机,一体机
                string strReturn = mySer.GetData(VideoConfig.SERVER_TellAlive);

                //判断是否正常
                if (strReturn == "01")
                {
                    return false;
                }

                //装换json
                JObject j = JObject.Parse(strReturn);

                // A reply without a "code" field makes the indexer return null, and ToString then
                // throws into the catch, which reports false.
                string Status = j["code"].ToString();

                //判断是否正常
                if (Status == "0")
                {
                    blnReturn = true;
                }
                else
                {
                    blnReturn = false;
                }
            }
            catch (Exception ex)
            {
                LogText logTxt = new LogText(System.DateTime.Now.ToString("yyyy-MM-dd"));
                logTxt.ErrWriter(ex);
                blnReturn = false;
            }

            return blnReturn;

        }


        /// <summary>
        /// 启动录播任务
        /// </summary>
        /// <returns></returns>
        public bool StartRssTask(string strFimeName,ref string strMessage)
        {

            //声明返回值
            bool blnReturn = false;

            // On any exception, strMessage is left as the caller passed it, and only the log
            // records the cause.
            try
            {
                //判断是否可以上传文件
                if (uploadedMethod.Trim() == "")
                {
                    strMessage = "网络连接不畅，请稍后再试!";
                    return false;
                }

                //声明助手
                ServerHelper mySer = new ServerHelper();
                //生成任务guid
                UgID = System.Guid.NewGuid().ToString().Replace("-","");

                //获取文件名
                FileName = System.Web.HttpUtility.UrlEncode(LoginInfo.CourseInfo["articleName"].ToString());
                //生成json对象
                Json json = new Json();

                //赋值
                json.Add("resid", UgID);
                // FileName was URL-encoded just above from the course's article name, so a space
                // is sent as "+". The same encoded text is later reused as ResName by
                // VideoRecord_Insert.
                json.Add("filename", FileName);
                json.Add("uploadedmethod", uploadedMethod);
                
                //请求启动任务
                string strReturn = mySer.PostData_2(VideoConfig.SERVER_START_TASK, json.Value);

                // Transport-level failures clear the new id and name, so later calls do not act on
                // a task that never started. A reply with a non-zero code further down keeps both
                // values.
                if (strReturn == null || strReturn == "01" || strReturn == "-1" || strReturn == "ng" || strReturn == "")
                {
                    UgID = "";

                    FileName = "";

                    LogText logTxt = new LogText(System.DateTime.Now.ToString("yyyy-MM-dd"));

                    logTxt.ErrWriter("无法连接到IP：" + bbtConfig.vedioIp + " 的一体机");
                    strMessage = "无法连接到IP：" + bbtConfig.vedioIp + " 的一体机启动接口";
                    return false;
                }


                //装换json
                JObject j = JObject.Parse(strReturn);

                // Reaching here means the reply parsed as JSON. A missing "code" throws into the
                // catch, and strMessage is left unchanged.
                string Status =j["code"].ToString();

                //判断是否正常
                if (Status == "0")
                {

                    blnReturn = true;

                    //设置定时检查一体机是否开机
                    TimeSpan dueTime = TimeSpan.FromSeconds(0);
                    // The period is SERVER_Frequency plus 20 seconds. With the configured "40",
                    // the appliance is polled every 60 seconds, and a due time of zero makes the
                    // first poll immediately. A non-numeric frequency throws here, after the
                    // appliance has already accepted the task, and the catch then reports false.
                    TimeSpan period = TimeSpan.FromSeconds(System.Convert.ToInt32(VideoConfig.SERVER_Frequency) + 20);

                    // A timer left by an earlier start that was not stopped is disposed before it is replaced.
                    if (Minute_Timer != null)
                    {
                        Minute_Timer.Dispose();
                    }
                    // StillAlive ignores the result of the check, so the timer has effect only
                    // through the request it sends and any error it logs.
                    Minute_Timer = new System.Threading.Timer(new TimerCallback(StillAlive), null, dueTime, period); 
                    Minute_Timer.Change(dueTime, period);

                    strMessage = "开始录制";

                    //功能统计
                    Delegate_Function_Action Function_Act = new Delegate_Function_Action(FunctionStatistic.Function_Action);
                    // BeginInvoke runs the statistics call on a pool thread without waiting for it
                    // and without an EndInvoke. A failure there does not change this method's
                    // return value.
                    Function_Act.BeginInvoke("SK_0032", "微课录制", "0", null, null);
                }
                else
                {
                    LogText logTxt = new LogText(System.DateTime.Now.ToString("yyyy-MM-dd"));
                    logTxt.ErrWriter("连接一体机失败，返回值：" + strReturn);
                    blnReturn = false;
                    strMessage = "连接一体机失败";
                }
            }
            catch (Exception ex)
            {
                LogText logTxt = new LogText(System.DateTime.Now.ToString("yyyy-MM-dd"));
                logTxt.ErrWriter(ex);
                blnReturn = false;
            }

            return blnReturn;
        }

      

        /// <summary>
        /// 结束录制任务
        /// </summary>
        public bool StopTask()
        {
            //声明助手
            ServerHelper mySer = new ServerHelper();
            //生成json对象
            Json json = new Json();
            //赋值
            json.Add("resid", UgID);
            // resid is whatever UgID holds, so calling StopTask without a successful StartRssTask
            // sends the initial blank id.
            json.Add("publishflag", "1");
            //请求停止任务
            string strReturn = mySer.PostData_2(VideoConfig.SERVER_STOP_TASK, json.Value);

            // The stop request is sent before this try, so the catch covers only the handling of
            // the reply. The heartbeat timer is disposed on a transport failure and on success. It
            // keeps running when the appliance answers with a non-zero code or the reply cannot be
            // parsed. The field is not cleared after Dispose; a later StartRssTask disposes it
            // again, which has no effect on a timer already disposed.
            try
            {
                if (strReturn == null || strReturn == "01" || strReturn == "-1" || strReturn == "ng" || strReturn == "")
                {
                    if (Minute_Timer != null)
                    {
                        Minute_Timer.Dispose();
                    }
                    
                    return false;
                }

                //装换json
                JObject j = JObject.Parse(strReturn);

                string Status = j["code"].ToString();

                //判断是否正常
                if (Status == "0")
                {
                    if (Minute_Timer != null)
                    {
                        Minute_Timer.Dispose();
                    }

                    //查询录像状态
                    GetRecordStatus(UgID);
                    // The result of GetRecordStatus does not affect this return. A successful stop
                    // reports true even when the status query fails and shows its message box.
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
                logTxt.ErrWriter(ex);
                return false;
            }
        }

        /// <summary>
        /// 结束录制后查询录像状态，相关文件信息（同步）
        /// </summary>
        private bool GetRecordStatus(string strKey)
        {
            //声明助手
            ServerHelper mySer = new ServerHelper();
            //生成json对象
            Json json = new Json();
            //赋值
            json.Add("resid", strKey);
            //请求
            string strReturn = mySer.PostData_2(VideoConfig.SERVER_getRecordStatus, json.Value);

            // Runs synchronously on the caller's thread. On every failure path it shows a modal
            // message box on that thread before returning false.
            try
            {
                //验证数据连接正常
                if (strReturn == null || strReturn == "01" || strReturn == "-1" || strReturn == "ng" || strReturn == "")
                {
                    MessageBox.Show("录像状态查询失败！");
                    return false;
                }

                //装换json
                JObject j = JObject.Parse(strReturn);

                string Status = j["code"].ToString();

                //判断是否正常
                if (Status == "0")
                {
                    // Success needs code "0" and all five fields desc, recordsize, starttime,
                    // timelen and status. If any one is missing, ToString throws and the method
                    // ends in the catch with the failure message.
                    string desc = j["desc"].ToString();

                    string filesize = j["recordsize"].ToString();

                    string startTime = j["starttime"].ToString();

                    string timelen = j["timelen"].ToString();

                    string strS = j["status"].ToString();
                    return true;
                }
                else
                {
                    MessageBox.Show("录像状态查询失败！");
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogText logTxt = new LogText(System.DateTime.Now.ToString("yyyy-MM-dd"));
                logTxt.ErrWriter(ex);
                MessageBox.Show("录像状态查询失败！");
                return false;
            }
        }

        /// <summary>
        /// 获取录制状态和获取文件列表
        /// </summary>
        public JArray GetFileList()
        {
            // Fetches the list with GET, and every failure, logged or not, comes back as null.
            try
            {
                //声明助手
                ServerHelper mySer = new ServerHelper();
                //请求获取文件列表
                string strReturn = mySer.GetData(VideoConfig.SERVER_GET_FILE_LIST);

                //判断是否正常
                if (strReturn == "01")
                {
                    return null;
                }

                //判断是否正常
                if (strReturn == "-1" || strReturn == "ng" || strReturn == "")
                {
                    return null;
                }

                // Wrapping the reply as the value of "Result" lets JObject.Parse accept a bare
                // JSON array: "[{...}]" becomes {"Result":[{...}]}. An object reply instead makes
                // the JArray cast below throw. A null reply yields {"Result":}, which fails to
                // parse. Both cases end as null in the catch.
                strReturn = "{\"Result\":" + strReturn + "}";
                //装换json
                JObject j = JObject.Parse(strReturn);

                string result = j["Result"].ToString();

                // An empty array serialises as "[]", which is not blank, so it comes back as an
                // empty JArray rather than null.
                if (result.Trim()!="")
                {
                    return (JArray)j["Result"];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LogText logTxt = new LogText(System.DateTime.Now.ToString("yyyy-MM-dd"));
                logTxt.ErrWriter(ex);
                return null;
            }

        }
        /// <summary>
        /// 获取直播Url
        /// </summary>
        public string GetLiveUrl()
        {
            // Fetched through GetUrltoHtml. Failure replies and a blank "url" give an empty
            // string. A missing "url" field or unparsable text also gives an empty string, through
            // the logged catch.
            try
            {
                //声明助手
                ServerHelper mySer = new ServerHelper();
                //请求获取直播 Url
                string strReturn = mySer.GetUrltoHtml(VideoConfig.SERVER_GET_Live_Url);

                //判断是否正常
                if (strReturn == "01")
                {
                    return "";
                }

                //判断是否正常
                if (strReturn == "-1" || strReturn == "ng" || strReturn == "")
                {
                    return "";
                }

                //装换json
                JObject j = JObject.Parse(strReturn);

                string result = j["url"].ToString();

                if (result.Trim() != "")
                {
                    return j["url"].ToString();
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                LogText logTxt = new LogText(System.DateTime.Now.ToString("yyyy-MM-dd"));
                logTxt.ErrWriter(ex);
                return "";
            }

        }

        /// <summary>
        /// 初始化上传方式
        /// </summary>
        private void Get_uploadedMethodURL()
        {
                this.uploadedMethod = VideoConfig.SERVER_VIDEO_RECORD;
        }

        /// <summary>
        /// Timer callback; the state passed in by StartRssTask is null.
        /// </summary>
        private void StillAlive(object state)
        {

            TellDESStillAlive();
        }

        /// <summary>
        /// 获取微课录制列表
        /// </summary>
        /// <returns></returns>
        public JArray Get_video_List(string courseListId)
        {

            //声明返回值
            JArray ArrVideoRecord = new JArray();

            // Posts to the record service with an empty Operation and IsCountSize "2". The return
            // depends on the path. An empty or "01" reply gives null. A reply lacking "Result"
            // also gives null, because casting the missing token yields null. The "Result" array
            // is returned on success. Parse errors, a non-array "Result" or a missing LoginInfo
            // key give a logged empty JArray.
            try
            {
                //声明助手
                ServerHelper mySer = new ServerHelper();
                //生成json对象
                Json json = new Json();


                // StreamingNo is the local time to the second, e.g. 20240101093005 for 09:30:05,
                // so two calls within the same second send the same value.
                json.Add("StreamingNo", DateTime.Now.ToString("yyyyMMddHHmmss"));

                json.Add("TimeStamp", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
  
                //Operation（2：查询播放录制记录列表；1：创建播放录制记录）
                json.Add("Operation", "");

                json.Add("UserAccount", LoginInfo.userInfo["userAccount"].ToString());

                json.Add("CourseListId", courseListId);

                json.Add("IsCountSize", "2");//大小不统计

                string strReturn = mySer.PostData(VideoConfig.SERVER_VIDEO_RECORD, json);
                if (string.IsNullOrEmpty(strReturn))
                {
                    return null;
                }
                if (strReturn == "01")
                {
                    return null;
                }
                //装换json
                JObject j = JObject.Parse(strReturn);

                ArrVideoRecord = (JArray)j["Result"];
            }
            catch (Exception ex)
            {
                LogText logTxt = new LogText(System.DateTime.Now.ToString("yyyy-MM-dd"));
                logTxt.ErrWriter(ex);
                return new JArray();
            }

            //返回数据
            return ArrVideoRecord;
        }

        /// <summary>
        /// 录制播放记录接口（1：创建播放录制记录）
        /// </summary>
        public bool VideoRecord_Insert()
        {
            //声明返回值,插入成功
            bool blnReturn = true;

            //插入 生成json对象
            ServerHelper mySer = new ServerHelper();

            Json json = new Json();



            // Must follow a successful StartRssTask, since ResId and ResName come from UgID and
            // FileName. The result starts as true. It becomes false only for an empty or "01"
            // reply, a "Status" of "1", or an exception, such as a missing LoginInfo key or a
            // reply without "Status". Any other Status value counts as success.
            try
            {


                json.Add("StreamingNo", DateTime.Now.ToString("yyyyMMddHHmmss"));

                json.Add("TimeStamp", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                //1：创建播放录制记录
                json.Add("Operation", "1");

                json.Add("ResId", UgID);

                json.Add("ResName", FileName);

                json.Add("UserAccount", LoginInfo.userInfo["userAccount"].ToString());

                json.Add("CourseListId", LoginInfo.CourseInfo["articleId"].ToString());

                json.Add("FileUrl", "");

                json.Add("FtpUrl", "");
                //视频时长没有
                json.Add("Resolution", "1");

                json.Add("Duration", "");

                json.Add("ResSize", "");

               

                //需要推送的判断逻辑
                json.Add("CustId", LoginInfo.userInfo["custId"].ToString());

                // UserName is URL-encoded as UTF-8 here, while ResName carries the encoding
                // StartRssTask already applied.
                json.Add("UserName", System.Web.HttpUtility.UrlEncode(LoginInfo.userInfo["userName"].ToString(), System.Text.Encoding.UTF8));

                json.Add("UserId", LoginInfo.userInfo["userId"].ToString());
                json.Add("VersionId", LoginInfo.CourseInfo["versionId"].ToString());
                json.Add("GradeId", LoginInfo.CourseInfo["gradeId"].ToString());
                json.Add("CourseId", LoginInfo.CourseInfo["courseId"].ToString());

                json.Add("ProvinceCode", LoginInfo.userInfo["proviceCode"].ToString());
                json.Add("CityCode", LoginInfo.userInfo["cityCode"].ToString());
                json.Add("CountryCode", LoginInfo.userInfo["countryCode"].ToString());
                json.Add("IsFile", "0");//是否获取文件信息0：不获取文件消息1获取文件信息




                string strR = mySer.PostData(VideoConfig.SERVER_VIDEO_RECORD, json);

                if (string.IsNullOrEmpty(strR) || strR == "01")
                {
                    blnReturn = false;
                }
                else
                {
                    //装换json
                    JObject j = JObject.Parse(strR);

                    string strError = j["Status"].ToString();

                    if ("1".Equals(strError.Trim()))
                    {
                        blnReturn = false;
                    }
                }
            }
            catch (Exception ex)
            {
                LogText logTxt = new LogText(System.DateTime.Now.ToString("yyyy-MM-dd"));
                logTxt.ErrWriter(ex);
                blnReturn = false;
            }
            //返回数据
            return blnReturn;

        }

        /// <summary>
        /// 获取一体机的版本号
        /// </summary>
        /// <returns></returns>
        public string Get_Version(string strIP)
        {
            string strReturn = "";

            // Queries the given address directly, without the vedioType segment that
            // SERVER_VIDEO_URL adds, so any address can be probed regardless of bbtConfig. "01"
            // yields a readable error naming the IP, and "-1" or "ng" yield an empty string. Any
            // other reply is parsed. Unparsable text or a missing "verdesc" ends in the catch with
            // an empty string.
            try
            {
                //声明助手
                ServerHelper mySer = new ServerHelper();
                string strUrl = "http://" + strIP + "/getProductInfo";

                //请求获取一体机产品信息
                string strGetIPreturn = mySer.GetData(strUrl);

                //判断是否正常
                if (strGetIPreturn == "01")
                {
                    return "获取一体机版本号出错,可能是IP：" + strIP + "  不是一体机地址，请检查！";
                }

                //判断是否正常
                if (strGetIPreturn == "-1" || strGetIPreturn == "ng")
                {
                    return strReturn;
                }

                //装换json
                JObject j = JObject.Parse(strGetIPreturn);

                // A non-blank verdesc is trimmed and prefixed with the label, e.g. " abc " gives
                // "版本号：abc". A blank one gives an empty string, the same as a failure.
                if (j["verdesc"].ToString().Trim()!="")
                {
                    strReturn = "版本号：" + j["verdesc"].ToString().Trim();
                }
                else
                {
                    strReturn = "";
                }
            }
            catch (Exception ex)
            {
                LogText logTxt = new LogText(System.DateTime.Now.ToString("yyyy-MM-dd"));
                logTxt.ErrWriter(ex, "获取一体机版本号出错");
                strReturn = "";
            }

            return strReturn;

        }
    }
}

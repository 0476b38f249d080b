/*
 * Reports usage statistics to the server. Each reporting method builds a form-encoded string from
 * its arguments and from the logged-in user's and current course's details held in LoginInfo and
 * BBTPublic. It posts that string with ServerHelper.PostData_test to a URL from ServerConfig. Any
 * failure is written to a dated error log instead of being raised. GetNameByCode supplies the
 * readable labels sent alongside operation and function codes. None of the reporting methods
 * returns a value, and LoginInfo.userInfo must be filled before any of them is called.
 */
using System;
using System.Text;
using System.Web;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace bbtPublic
{
    /// <summary>
    /// Has only static methods and no fields, so reports share no state: every call builds its own
    /// ServerHelper, payload and log writer.
    /// </summary>
    public class FunctionStatistic
    {
        /// <summary>
        /// 功能使用统计（新版）
        /// </summary>
        /// <param name="strType">备课包、直播、视频资源、文字音频图片、果果插件</param>
        /// <param name="strName">备课包、直播课详情、答题器，视频详情 ，图片 ：分享、预览；文字、音频：使用、分享；其他：点击</param>
        public static void AddCount(string strType,string strName)
        {
            // Only the response check below is inside the try, so an exception while reading
            // LoginInfo or posting reaches the caller rather than the log.
            ServerHelper shelper = new ServerHelper();

            // strType and strName are appended without URL encoding, so callers must pass values
            // with no '&' or '='; otherwise the server receives split or extra fields.
            string pdata = "userAccount=" + LoginInfo.userInfo["userAccount"].ToString();
            pdata += "&operateType=" + strType;
            pdata += "&operate=" + strName;
            // version is the same BBTPublic.bbtVersion value that the other reports send as
            // appversion.
            pdata += "&version=" + BBTPublic.bbtVersion;

            string result = shelper.PostData_test(ServerConfig.SERVER_Function_Statistics, pdata);

            LogText logtext;
            try
            {
                // These five values are treated as a failed request and never reach JObject.Parse.
                // Any other body must be JSON, or Parse throws and the catch logs the exception.
                if (result == null || result == "01" || result == "-1" || result == "ng" || result == "")
                {
                    // A fresh LogText keyed by the current local date in yyyy-MM-dd form, so all
                    // failures from one day go to the same log.
                    logtext = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                    logtext.ErrWriter("功能统计【" + strName + "】使用次数统计失败：服务器网络不通");
                }
                else
                {
                    JObject json = JObject.Parse(result);

                    // JValue.ToString gives the bare value, so both a numeric 200 and the string
                    // "200" pass. A body with no code property makes json["code"] null, and the
                    // resulting NullReferenceException lands in the catch.
                    string reCode = json["code"].ToString();

                    if (reCode != "200")
                    {
                        logtext = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                        // A non-200 reply is only logged together with the server's msg; it is not
                        // retried or reported to the caller.
                        logtext.ErrWriter("功能统计【" + strName + "】使用次数统计失败：" + json["msg"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                logtext = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                // Swallows exceptions from parsing or reading the response, so a malformed reply
                // never interrupts the feature being counted.
                logtext.ErrWriter(ex);
            }

           
        }

        

        /// <summary>
        /// 资源操作
        /// </summary>
        /// <param name="Data_ID">资源ID</param>
        /// <param name="Data_Type">资源类型  1：课件  2：教案 3:素材</param>
        /// <param name="Ext_Name">文件类型</param>
        /// <param name="IsNorm">该资源是否为规范资源（1：规范资源）</param>
        /// <param name="Opperat_Code">操作代码 （0001：上传操作 0002：下载操作）</param>
        public static void Resources_Action(string Data_ID,string Data_Name, string Data_Type, string Data_Size,string Ext_Name, string IsNorm, string Opperat_Code,string resSource,string functionCode)
        {
            // Same flow as AddCount with a larger payload: resource fields come from the
            // arguments, user and region fields from LoginInfo.userInfo, app fields from
            // BBTPublic, and grade, course and volume fields from LoginInfo.CourseInfo.
            ServerHelper shelper = new ServerHelper();

            string pdata = "dataId=" + Data_ID;
            // Only the free-text dataName is URL-encoded as UTF-8, so for example "a&b" becomes
            // "a%26b" and stays one field. The other argument values are appended raw.
            pdata += "&dataName=" + HttpUtility.UrlEncode(Data_Name, System.Text.Encoding.UTF8);
            pdata += "&dataType=" + Data_Type;
            pdata += "&dataSize=" + Data_Size;
            pdata += "&extName=" + Ext_Name;
            pdata += "&opperatCode=" + Opperat_Code;
            // opperatMark is the GetNameByCode label for Opperat_Code, so "0002" sends its
            // download label. An unlisted code sends an empty mark instead of failing.
            pdata += "&opperatMark=" + GetNameByCode(Opperat_Code);
            pdata += "&userId=" + LoginInfo.userInfo["userId"].ToString();
            pdata += "&userAccount=" + LoginInfo.userInfo["userAccount"].ToString();
            pdata += "&userName=" + LoginInfo.userInfo["userName"].ToString();
            pdata += "&userRole=" + BBTPublic.userRole;
            pdata += "&isnorm=" + IsNorm;
            // appCode is fixed at 04 in all four detailed reports; AddCount does not send it.
            pdata += "&appCode=04";
            pdata += "&appid=" + BBTPublic.APPID;
            pdata += "&appsource=" + BBTPublic.APPID_Type;
            pdata += "&appversion=" + BBTPublic.bbtVersion;
            pdata += "&resSource=" + resSource;
            // CourseInfo is read key by key, so it must be populated before the call. AddCount and
            // Function_Action are the only reports that read no CourseInfo.
            pdata += "&gradeCode=" + LoginInfo.CourseInfo["gradeId"].ToString();
            pdata += "&gradeName=" + LoginInfo.CourseInfo["gradeName"].ToString();
            pdata += "&couresCode=" + LoginInfo.CourseInfo["courseId"].ToString();
            pdata += "&couresName=" + LoginInfo.CourseInfo["courseName"].ToString();
            // couresId comes from LoginInfo.courseId here, separately from couresCode, which is
            // taken from the courseId key of CourseInfo.
            pdata += "&couresId=" + LoginInfo.courseId;
            pdata += "&volumeCode=" + LoginInfo.CourseInfo["volumeId"].ToString();
            pdata += "&volumeName=" + LoginInfo.CourseInfo["volumeName"].ToString();
            pdata += "&schoolId=" + LoginInfo.userInfo["custId"].ToString();
            pdata += "&schoolName=" + LoginInfo.userInfo["custName"].ToString();
            // The userInfo keys proviceCode and proviceName feed the outgoing provinceCode and
            // provinceName fields.
            pdata += "&provinceCode=" + LoginInfo.userInfo["proviceCode"].ToString();
            pdata += "&provinceName=" + LoginInfo.userInfo["proviceName"].ToString();
            pdata += "&cityCode=" + LoginInfo.userInfo["cityCode"].ToString();
            pdata += "&cityName=" + LoginInfo.userInfo["cityName"].ToString();
            pdata += "&countryCode=" + LoginInfo.userInfo["countryCode"].ToString();
            pdata += "&countryName=" + LoginInfo.userInfo["countryName"].ToString();
            // functionCode goes through the same GetNameByCode table, so it may be from either
            // family, for example "FC_0033" or "0002".
            pdata += "&functionCode=" + functionCode;
            pdata += "&functionName=" + GetNameByCode(functionCode);

            // Posted to ServerConfig.Resource_Action_URL. The handling below mirrors AddCount but
            // uses this report's own log messages.
            string result = shelper.PostData_test(ServerConfig.Resource_Action_URL, pdata);

            LogText logtext;
            try
            {
                if (result == null || result == "01" || result == "-1" || result == "ng" || result == "")
                {
                    logtext = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                    logtext.ErrWriter("资源操作统计提交失败，网络异常");
                }
                else
                {
                    // Parsed only after the sentinel check. A body that is not JSON throws here
                    // and is logged as an exception, not as a server message.
                    JObject json = JObject.Parse(result);

                    string reCode = json["code"].ToString();

                    if (reCode != "200")
                    {
                        logtext = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                        logtext.ErrWriter("资源操作统计提交失败，返回错误信息：" + json["msg"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                logtext = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                logtext.ErrWriter(ex);
            }


        }

        /// <summary>
        /// 分享操作
        /// </summary>
        /// <param name="Data_ID">资源ID</param>
        /// <param name="Data_Type">资源类型  1：课件  2：教案 3:素材</param>
        /// <param name="Ext_Name">文件类型</param>
        /// <param name="IsNorm">该资源是否为规范资源（1：规范资源）</param>
        /// <param name="Opperat_Code">操作代码 0009：分享校本 0010：分享区县 0011：分享市级 0012：分享省级</param>
        /// <param name="Destination_ID">目标机构Id</param>
        /// <param name="Destination_Name">目标机构名称</param>
        public static void Share_Action(string Data_ID,string Data_Name, string Data_Type, string Data_Size,string Ext_Name, string IsNorm, string Opperat_Code, string Destination_ID, string Destination_Name,string resSource,string functionCode)
        {

            // Builds the Resources_Action payload plus destinationId and destinationName for the
            // share codes 0009 to 0012, and posts it to ServerConfig.Share_Action_URL.
            ServerHelper shelper = new ServerHelper();

            string pdata = "dataId=" + Data_ID;
            pdata += "&dataName=" + HttpUtility.UrlEncode(Data_Name, System.Text.Encoding.UTF8);
            pdata += "&dataType=" + Data_Type;
            pdata += "&dataSize=" + Data_Size;
            pdata += "&extName=" + Ext_Name;
            pdata += "&opperatCode=" + Opperat_Code;
            pdata += "&opperatMark=" + GetNameByCode(Opperat_Code);
            pdata += "&userId=" + LoginInfo.userInfo["userId"].ToString();
            pdata += "&userAccount=" + LoginInfo.userInfo["userAccount"].ToString();
            pdata += "&userName=" + LoginInfo.userInfo["userName"].ToString();
            pdata += "&userRole=" + BBTPublic.userRole;
            pdata += "&isnorm=" + IsNorm;
            pdata += "&destinationId=" + Destination_ID;
            // destinationName is free text, so it is URL-encoded like dataName, while
            // destinationId is appended raw.
            pdata += "&destinationName=" + HttpUtility.UrlEncode(Destination_Name, System.Text.Encoding.UTF8);
            pdata += "&resSource=" + resSource;
            pdata += "&appCode=04";
            pdata += "&appid=" + BBTPublic.APPID;
            pdata += "&appsource=" + BBTPublic.APPID_Type; 
            pdata += "&appversion=" + BBTPublic.bbtVersion;
            pdata += "&gradeCode=" + LoginInfo.CourseInfo["gradeId"].ToString();
            pdata += "&gradeName=" + LoginInfo.CourseInfo["gradeName"].ToString();
            pdata += "&couresCode=" + LoginInfo.CourseInfo["courseId"].ToString();
            pdata += "&couresName=" + LoginInfo.CourseInfo["courseName"].ToString();
            // couresId here is read from the eduConfListId key of CourseInfo rather than from
            // LoginInfo.courseId, so CourseInfo must also carry that key for this report.
            pdata += "&couresId=" + LoginInfo.CourseInfo["eduConfListId"].ToString();
            pdata += "&volumeCode=" + LoginInfo.CourseInfo["volumeId"].ToString();
            pdata += "&volumeName=" + LoginInfo.CourseInfo["volumeName"].ToString();
            pdata += "&schoolId=" + LoginInfo.userInfo["custId"].ToString();
            pdata += "&schoolName=" + LoginInfo.userInfo["custName"].ToString();
            pdata += "&provinceCode=" + LoginInfo.userInfo["proviceCode"].ToString();
            pdata += "&provinceName=" + LoginInfo.userInfo["proviceName"].ToString();
            pdata += "&cityCode=" + LoginInfo.userInfo["cityCode"].ToString();
            pdata += "&cityName=" + LoginInfo.userInfo["cityName"].ToString();
            pdata += "&countryCode=" + LoginInfo.userInfo["countryCode"].ToString();
            pdata += "&countryName=" + LoginInfo.userInfo["countryName"].ToString();
            pdata += "&functionCode=" + functionCode;
            pdata += "&functionName=" + GetNameByCode(functionCode);
            string result = shelper.PostData_test(ServerConfig.Share_Action_URL, pdata);

            LogText logtext;
            try
            {
                // Sentinel bodies, non-200 codes and exceptions are all logged and swallowed, as
                // in the other reports.
                if (result == null || result == "01" || result == "-1" || result == "ng" || result == "")
                {
                    logtext = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                    logtext.ErrWriter("分享操作统计提交失败，网络异常");
                }
                else
                {
                    JObject json = JObject.Parse(result);

                    string reCode = json["code"].ToString();

                    if (reCode != "200")
                    {
                        logtext = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                        logtext.ErrWriter("分享操作统计提交失败，返回错误信息：" + json["msg"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                logtext = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                logtext.ErrWriter(ex);
            }

        }


        /// <summary>
        /// Reports a video operation: it has no size or extension fields, but adds a duration and a
        /// begin/end time pair to the same user, app and course fields as Resources_Action.
        /// </summary>
        public static void Video_Action(string Data_ID,string Data_Name, string Data_Type, string IsNorm, string Opperat_Code,string strLongTime,string resSource,string beginTime,string endTime,string functionCode)
        {
            ServerHelper shelper = new ServerHelper();

            string pdata = "dataId=" + Data_ID;
            pdata += "&dataName=" + HttpUtility.UrlEncode(Data_Name, System.Text.Encoding.UTF8);
            pdata += "&dataType=" + Data_Type;
            pdata += "&opperatCode=" + Opperat_Code;
            pdata += "&opperatMark=" + GetNameByCode(Opperat_Code);
            pdata += "&isnorm=" + IsNorm;
            // strLongTime, beginTime and endTime are appended exactly as the caller formats them;
            // no conversion, encoding or range check happens here.
            pdata += "&longtime=" + strLongTime;
            pdata += "&resSource=" + resSource;
            pdata += "&userAccount=" + LoginInfo.userInfo["userAccount"].ToString();
            pdata += "&userName=" + LoginInfo.userInfo["userName"].ToString();
            pdata += "&userRole=" + BBTPublic.userRole;
            pdata += "&userId=" + LoginInfo.userInfo["userId"].ToString();
            pdata += "&appCode=04";
            pdata += "&appid=" + BBTPublic.APPID;
            pdata += "&appsource=" + BBTPublic.APPID_Type;
            pdata += "&appversion=" + BBTPublic.bbtVersion;
            pdata += "&gradeCode=" + LoginInfo.CourseInfo["gradeId"].ToString();
            pdata += "&gradeName=" + LoginInfo.CourseInfo["gradeName"].ToString();
            pdata += "&couresCode=" + LoginInfo.CourseInfo["courseId"].ToString();
            pdata += "&couresName=" + LoginInfo.CourseInfo["courseName"].ToString();
            pdata += "&couresId=" + LoginInfo.courseId;
            pdata += "&volumeCode=" + LoginInfo.CourseInfo["volumeId"].ToString();
            pdata += "&volumeName=" + LoginInfo.CourseInfo["volumeName"].ToString();
            pdata += "&schoolId=" + LoginInfo.userInfo["custId"].ToString();
            pdata += "&schoolName=" + LoginInfo.userInfo["custName"].ToString();
            pdata += "&provinceCode=" + LoginInfo.userInfo["proviceCode"].ToString();
            pdata += "&provinceName=" + LoginInfo.userInfo["proviceName"].ToString();
            pdata += "&cityCode=" + LoginInfo.userInfo["cityCode"].ToString();
            pdata += "&cityName=" + LoginInfo.userInfo["cityName"].ToString();
            pdata += "&countryCode=" + LoginInfo.userInfo["countryCode"].ToString();
            pdata += "&countryName=" + LoginInfo.userInfo["countryName"].ToString();
            pdata += "&beginTime=" + beginTime;
            pdata += "&endTime=" + endTime;
            pdata += "&functionCode=" + functionCode;
            pdata += "&functionName=" + GetNameByCode(functionCode);
            // Posted to ServerConfig.Video_Action_URL; failures are logged under the video
            // report's messages.
            string result = shelper.PostData_test(ServerConfig.Video_Action_URL, pdata);


            LogText logtext;
            try
            {
                if (result == null || result == "01" || result == "-1" || result == "ng" || result == "")
                {
                    logtext = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                    logtext.ErrWriter("视频操作统计提交失败，网络异常");
                }
                else
                {
                    JObject json = JObject.Parse(result);

                    string reCode = json["code"].ToString();

                    if (reCode != "200")
                    {
                        logtext = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                        logtext.ErrWriter("视频操作统计提交失败，返回错误信息：" + json["msg"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                logtext = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                logtext.ErrWriter(ex);
            }
        }



        /// <summary>
        /// Smallest report: it sends the resource id, name and norm flag with user, app and region
        /// fields, but no operation code, course data or function label.
        /// </summary>
        public static void Function_Action(string Data_ID, string Data_Name, string IsNorm)
        {
            ServerHelper shelper;
            string pdata;
            string result;
            LogText logtext;
            // Unlike the other reports, payload building and posting sit inside the try as well,
            // so a missing LoginInfo entry or a throwing request is logged instead of reaching the
            // caller.
            try
            {
                shelper = new ServerHelper();

                pdata = "dataId=" + Data_ID;
                pdata += "&dataName=" + HttpUtility.UrlEncode(Data_Name, System.Text.Encoding.UTF8);
                pdata += "&userId=" + LoginInfo.userInfo["userId"].ToString();
                pdata += "&userAccount=" + LoginInfo.userInfo["userAccount"].ToString();
                pdata += "&userName=" + LoginInfo.userInfo["userName"].ToString();
                pdata += "&userRole=" + BBTPublic.userRole;
                pdata += "&appCode=04";
                pdata += "&appid=" + BBTPublic.APPID;
                pdata += "&appsource=" + BBTPublic.APPID_Type;
                pdata += "&appversion=" + BBTPublic.bbtVersion;
                pdata += "&isnorm=" + IsNorm;
                pdata += "&schoolId=" + LoginInfo.userInfo["custId"].ToString();
                pdata += "&schoolName=" + LoginInfo.userInfo["custName"].ToString();
                pdata += "&provinceCode=" + LoginInfo.userInfo["proviceCode"].ToString();
                pdata += "&provinceName=" + LoginInfo.userInfo["proviceName"].ToString();
                pdata += "&cityCode=" + LoginInfo.userInfo["cityCode"].ToString();
                pdata += "&cityName=" + LoginInfo.userInfo["cityName"].ToString();
                pdata += "&countryCode=" + LoginInfo.userInfo["countryCode"].ToString();
                pdata += "&countryName=" + LoginInfo.userInfo["countryName"].ToString();
                // Posted to ServerConfig.Function_Action_URL with no CourseInfo fields, so this
                // report works before a course is chosen.
                result = shelper.PostData_test(ServerConfig.Function_Action_URL, pdata);

                if (result == null || result == "01" || result == "-1" || result == "ng" || result == "")
                {
                    logtext = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                    logtext.ErrWriter("功能操作次数统计失败：服务器网络不通");
                }
                else
                {
                    JObject json = JObject.Parse(result);

                    string reCode = json["code"].ToString();

                    if (reCode != "200")
                    {
                        logtext = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                        logtext.ErrWriter("功能操作次数统计失败：服务器网络不通");
                    }
                }
            }
            catch (Exception ex)
            {
                logtext = new LogText(DateTime.Now.ToString("yyyy-MM-dd"));
                logtext.ErrWriter(ex);
            }

        }


        /// <summary>
        /// 操作名称查询
        /// </summary>
        /// <param name="strCode">操作代码</param>
        /// <returns>操作名称</returns>
        public static string GetNameByCode(string strCode)
        {
            // Maps a code to the label sent as opperatMark or functionName. Matching is exact and
            // case-sensitive; any code not listed, including null, falls to default, for example
            // "0018" gives "".
            switch (strCode)
            {
                // Four-digit numeric codes: 0001 to 0008 are general resource actions, 0009 to
                // 0012 are the share scopes used by Share_Action, and the rest cover further
                // actions up to video watching and recording.
                case "0001":
                    return "上传操作";
                case "0002":
                    return "下载操作";
                case "0003":
                    return "收藏操作";
                case "0004":
                    return "点赞操作";
                case "0005":
                    return "评论操作";
                case "0006":
                    return "推荐资源到班级";
                case "0007":
                    return "浏览操作";
                case "0008":
                    return "删除操作";
                case "0009":
                    return "分享校本";
                case "0010":
                    return "分享区县";
                case "0011":
                    return "分享市级";
                case "0012":
                    return "分享省级";
                case "0013":
                    return "加入我的资源";
                case "0014":
                    return "资源审核";
                case "0015":
                    return "推荐导学到班级";
                case "0016":
                    return "视频观看";
                case "0017":
                    return "视频录制";
                #region 智慧备课5.0新增统计
                // The SK_ prefix keeps these codes from colliding with the numeric ones. The cases
                // are not in numeric order, which a switch does not need.
                case "SK_0002":
                    return "备课包重命名";
                case "SK_0001":
                    return "创建备课包/备课次数";
                case "SK_0003":
                    return "预览";
                case "SK_0004":
                    return "删除课件";
                case "SK_0005":
                    return "删除教案";
                case "SK_0006":
                    return "删除素材";
                case "SK_0007":
                    return "删除备课包";
                case "SK_0008":
                    return "下载备课包";
                case "SK_0009":
                    return "选用教案";
                case "SK_0010":
                    return "选用课件";
                case "SK_0011":
                    return "选用素材";
                case "SK_0012":
                    return "拖动教案";
                case "SK_0013":
                    return "拖动课件";
                case "SK_0014":
                    return "使用教学录屏";
                case "SK_0015":
                    return "使用实物展台";
                case "SK_0016":
                    return "使用录课";
                case "SK_0017":
                    return "使用天波答题器";
                case "SK_0018":
                    return "使用真灼答题器";
                case "SK_0019":
                    return "使用中科讯联答题";
                case "SK_0020":
                    return "使用互动答题";
                case "SK_0021":
                    return "物理实验";
                case "SK_0022":
                    return "化学实验";
                case "SK_0023":
                    return "初中生物实验";
                case "SK_0024":
                    return "高中生物实验";
                case "SK_0025":
                    return "小学科学实验";
                case "SK_0026":
                    return "仿真实验";
                case "SK_0027":
                    return "其他插件";
                case "SK_0028":
                    return "截图";
                case "SK_0029":
                    return "擦除";
                case "SK_0030":
                    return "擦除全部";
                case "SK_0031":
                    return "圈擦";
                case "SK_0032":
                    return "微课录制";
                case "SK_0033":
                    return "屏幕录制";
                case "SK_0034":
                    return "新增作业";
                case "SK_0036":
                    return "打开作业";
                case "SK_0037":
                    return "发送作业";
                case "SK_0038":
                    return "开始答题";
                case "SK_0039":
                    return "结束答题";

                // FC_ codes are a separate family. FC_0038 and 0017 return the same label, so the
                // label alone does not tell which code was sent.
                case "FC_0032":
                    return "选用/收藏资源";
                case "FC_0033":
                    return "下载资源";
                case "FC_0034":
                    return "预览资源";
                case "FC_0035":
                    return "上传资源";
                case "FC_0036":
                    return "删除资源";
                case "FC_0037":
                    return "分享资源";
                case "FC_0038":
                    return "视频录制";
                #endregion
                // Returns empty rather than null, so callers send a field with no value, for
                // example "&functionName=", for an unknown code.
                default:
                    return "";
            }
        }
    }

}

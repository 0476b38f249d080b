using Newtonsoft.Json.Linq;

namespace bbtPublic
{
    /// <summary>
    /// 登录信息，由调用程序在登录和选择课程后填写
    /// </summary>
    public class LoginInfo
    {
        public static JObject userInfo;//登录用户

        public static JObject CourseInfo;//当前课程

        public static string courseId;//课程编号

        public static string UserId;//用户编号
    }
}

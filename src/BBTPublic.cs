namespace bbtPublic
{
    /// <summary>
    /// 客户端信息，由调用程序在启动时设置
    /// </summary>
    public class BBTPublic
    {
        public static string bbtVersion = "";//客户端版本号

        public static string userRole = "";//用户角色

        public static string APPID = "";//应用编号

        public static string APPID_Type = "";//应用来源
    }
}

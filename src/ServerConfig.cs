namespace bbtPublic
{
    /// <summary>
    /// 接口服务器上的统计地址（HostInfo.ApiHost）
    /// </summary>
    public class ServerConfig
    {
        /// <summary>
        /// 功能使用统计
        /// </summary>
        public static string SERVER_Function_Statistics { get { return HostInfo.ApiHost + "ecp/count/functionStatistics"; } }

        /// <summary>
        /// 资源操作统计
        /// </summary>
        public static string Resource_Action_URL { get { return HostInfo.ApiHost + "ecp/count/resourceAction"; } }

        /// <summary>
        /// 分享操作统计
        /// </summary>
        public static string Share_Action_URL { get { return HostInfo.ApiHost + "ecp/count/shareAction"; } }

        /// <summary>
        /// 视频操作统计
        /// </summary>
        public static string Video_Action_URL { get { return HostInfo.ApiHost + "ecp/count/videoAction"; } }

        /// <summary>
        /// 功能操作统计
        /// </summary>
        public static string Function_Action_URL { get { return HostInfo.ApiHost + "ecp/count/functionAction"; } }
    }
}

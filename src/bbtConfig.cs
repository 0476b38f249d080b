namespace bbtPublic
{
    /// <summary>
    /// 一体机与接口服务器的配置，由调用程序在启动时设置
    /// </summary>
    public class bbtConfig
    {
        /// <summary>
        /// 录播一体机地址（可带 ":端口"）
        /// </summary>
        public static string vedioIp = "";

        /// <summary>
        /// 一体机接口路径段，默认为空
        /// </summary>
        public static string vedioType = "";

        /// <summary>
        /// 微课接口服务器地址；为空时 VideoConfig.SERVER_API_IP 使用其默认地址
        /// </summary>
        public static string apiIp = null;
    }
}

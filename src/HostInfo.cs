/*
 * Holds the shared server address and builds the API and resource base URLs from it.
 */
namespace bbtPublic
{
    public class HostInfo
    {
        private static string _hostAddress;//公网IP

        private static string AppPort = "8080";//应用服

        private static string ApiPort = "8081";//接口服

        public static string HostAddress { get => _hostAddress; set => _hostAddress = value; }

        /// <summary>
        /// API接口所在的服务器
        /// </summary>
        public static string ApiHost
        {
            get 
            {
                return "http://" + HostAddress + ":" + ApiPort + "/";
            }
        }

        /// <summary>
        /// 资源存储服务器
        /// </summary>
        public static string ResHost
        {
            get
            {
                return "http://resource.example/";
            }
        }


    }
}

// The library's example: what the calling program does, against the stubs on 127.0.0.1.
// Usage: mono example/bin/Debug/net48/example.exe VideoService|SHVideoService FILENAME
using System;
using bbtPublic;
using Newtonsoft.Json.Linq;

namespace Example
{
    public class Program
    {
        /// <summary>
        /// Points the library at the stubs and signs in a sample teacher and course.
        /// </summary>
        public static void SignIn(string vedioIp)
        {
            HostInfo.HostAddress = "127.0.0.1";
            bbtConfig.apiIp = "127.0.0.1";
            bbtConfig.vedioIp = vedioIp;
            bbtConfig.vedioType = "";
            BBTPublic.bbtVersion = "5.0";
            BBTPublic.userRole = "teacher";
            BBTPublic.APPID = "app1";
            BBTPublic.APPID_Type = "pc";
            LoginInfo.courseId = "cl1";
            LoginInfo.userInfo = new JObject
            {
                ["userId"] = "u1", ["userAccount"] = "teacher01", ["userName"] = "张老师", ["custId"] = "s1", ["custName"] = "实验小学",
                ["proviceCode"] = "44", ["proviceName"] = "广东省", ["cityCode"] = "4401", ["cityName"] = "广州市",
                ["countryCode"] = "440106", ["countryName"] = "天河区"
            };
            LoginInfo.CourseInfo = new JObject
            {
                ["gradeId"] = "g3", ["gradeName"] = "三年级", ["courseId"] = "c1", ["courseName"] = "语文", ["eduConfListId"] = "e1",
                ["volumeId"] = "v1", ["volumeName"] = "上册", ["articleId"] = "a1", ["articleName"] = "第一课", ["versionId"] = "r1"
            };
        }

        public static void Main(string[] args)
        {
            bool sh = args.Length > 0 && args[0] == "SHVideoService";
            SignIn(sh ? "127.0.0.1:8091" : "127.0.0.1:8090");
            VideoInterface video = sh ? (VideoInterface)new SHVideoService() : new VideoService();
            string message = "";

            Console.WriteLine("StartRssTask: " + video.StartRssTask(args.Length > 1 ? args[1] : "", ref message) + " " + message);
            Console.WriteLine("StopTask: " + video.StopTask());
            Console.WriteLine("VideoRecord_Insert: " + video.VideoRecord_Insert());
            Console.WriteLine("Get_video_List: " + video.Get_video_List(LoginInfo.CourseInfo["articleId"].ToString()));
            Console.WriteLine("GetFileList: " + video.GetFileList());
            Console.WriteLine("GetLiveUrl: " + video.GetLiveUrl());
            Console.WriteLine("Get_Version: " + video.Get_Version(bbtConfig.vedioIp));
        }
    }
}

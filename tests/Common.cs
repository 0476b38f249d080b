using System;
using System.IO;
using System.Threading;
using bbtPublic;
using Newtonsoft.Json.Linq;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace bbtPublic.Tests
{
    /// <summary>
    /// The sign-in the calling program performs, pointed at 127.0.0.1, and the day's log.
    /// </summary>
    public static class Common
    {
        public static void SignIn()
        {
            HostInfo.HostAddress = "127.0.0.1";
            bbtConfig.apiIp = "127.0.0.1";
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

        /// <summary>
        /// What the action adds to the day's log file.
        /// </summary>
        public static string LogOf(Action action)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", DateTime.Now.ToString("yyyy-MM-dd") + ".log");
            long start = File.Exists(path) ? new FileInfo(path).Length : 0;
            action();
            using (FileStream stream = File.OpenRead(path))
            using (StreamReader reader = new StreamReader(stream))
            {
                stream.Seek(start, SeekOrigin.Begin);
                return reader.ReadToEnd();
            }
        }

        public static void Until(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(condition());
        }
    }

    /// <summary>
    /// The interface server replacement and both appliance stand-ins, on 127.0.0.1.
    /// </summary>
    public class Stubs : IDisposable
    {
        public readonly InterfaceServer Server = new InterfaceServer("127.0.0.1", "2121", "ftpuser", "ftppass");
        public readonly Appliance Video = new Appliance(8090, false);
        public readonly Appliance SHVideo = new Appliance(8091, true);

        public Stubs()
        {
            Common.SignIn();
        }

        public void Dispose()
        {
            Server.Dispose();
            Video.Dispose();
            SHVideo.Dispose();
        }
    }

    [CollectionDefinition("stubs")]
    public class StubsCollection : ICollectionFixture<Stubs>
    {
    }
}

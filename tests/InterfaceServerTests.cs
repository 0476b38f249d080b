using System.Collections.Specialized;
using System.Linq;
using bbtPublic;
using Newtonsoft.Json.Linq;
using Xunit;

namespace bbtPublic.Tests
{
    /// <summary>
    /// Statistics and micro-lesson records against the interface server replacement.
    /// </summary>
    [Collection("stubs")]
    public class InterfaceServerTests
    {
        private readonly Stubs stubs;

        public InterfaceServerTests(Stubs stubs)
        {
            this.stubs = stubs;
            Common.SignIn();
        }

        private NameValueCollection Last(string name)
        {
            return stubs.Server.Reports(name).Last();
        }

        /// <summary>
        /// The signed-in user's and course's fields, the decoded name and the names of the codes.
        /// </summary>
        private static void AssertReport(NameValueCollection report, string couresId)
        {
            Assert.Equal("teacher01", report["userAccount"]);
            Assert.Equal("张老师", report["userName"]);
            Assert.Equal("天河区", report["countryName"]);
            Assert.Equal("三年级", report["gradeName"]);
            Assert.Equal(couresId, report["couresId"]);
            Assert.Equal("第一课 课件&1", report["dataName"]);
            Assert.Equal("上传操作", report["opperatMark"]);
            Assert.Equal("上传资源", report["functionName"]);
        }

        [Fact]
        public void AddCount_reports_the_use()
        {
            AsyncFuncDelegate count = new AsyncFuncDelegate(FunctionStatistic.AddCount);
            count.EndInvoke(count.BeginInvoke("备课包", "预览", null, null));

            NameValueCollection report = Last("functionStatistics");
            Assert.Equal("teacher01", report["userAccount"]);
            Assert.Equal("备课包", report["operateType"]);
            Assert.Equal("预览", report["operate"]);
            Assert.Equal("5.0", report["version"]);
        }

        [Fact]
        public void Resources_Action_reports_the_resource()
        {
            Delegate_Resources_Action action = new Delegate_Resources_Action(FunctionStatistic.Resources_Action);
            action.EndInvoke(action.BeginInvoke("r1", "第一课 课件&1", "1", "2048", "pptx", "1", "0001", "local", "FC_0035", null, null));

            AssertReport(Last("resourceAction"), "cl1");
        }

        [Fact]
        public void Share_Action_reports_the_share()
        {
            Delegate_Share_Action action = new Delegate_Share_Action(FunctionStatistic.Share_Action);
            action.EndInvoke(action.BeginInvoke("r1", "第一课 课件&1", "1", "2048", "pptx", "1", "0001", "d1", "语文组", "local", "FC_0035", null, null));

            NameValueCollection report = Last("shareAction");
            AssertReport(report, "e1");
            Assert.Equal("语文组", report["destinationName"]);
        }

        [Fact]
        public void Video_Action_reports_the_video()
        {
            Delegate_Video_Action action = new Delegate_Video_Action(FunctionStatistic.Video_Action);
            action.EndInvoke(action.BeginInvoke("r1", "第一课 课件&1", "2", "1", "0001", "300", "local", "2026-12-13 09:00:00", "2026-12-13 09:05:00", "FC_0035", null, null));

            NameValueCollection report = Last("videoAction");
            AssertReport(report, "cl1");
            Assert.Equal("2026-12-13 09:05:00", report["endTime"]);
        }

        [Fact]
        public void Function_Action_reports_the_function_as_StartRssTask_sends_it()
        {
            Delegate_Function_Action action = new Delegate_Function_Action(FunctionStatistic.Function_Action);
            action.EndInvoke(action.BeginInvoke("SK_0032", "微课 录制", "0", null, null));

            NameValueCollection report = Last("functionAction");
            Assert.Equal("SK_0032", report["dataId"]);
            Assert.Equal("微课 录制", report["dataName"]);
            Assert.Equal("teacher01", report["userAccount"]);
            Assert.Equal("实验小学", report["schoolName"]);
        }

        [Fact]
        public void A_refused_report_logs_the_servers_message()
        {
            LoginInfo.userInfo["userAccount"] = "";

            string log = Common.LogOf(() => FunctionStatistic.AddCount("备课包", "预览"));

            Assert.Contains("功能统计【预览】使用次数统计失败：userAccount is missing", log);
        }

        [Fact]
        public void VideoService_loads_the_upload_settings()
        {
            VideoService video = new VideoService();

            Assert.Equal("127.0.0.1:2121", video.FTP_URL);
            Assert.Equal("ftpuser", video.FTP_User);
            Assert.Equal("ftppass", video.FTP_PassWord);
        }

        [Theory]
        [InlineData(typeof(VideoService))]
        [InlineData(typeof(SHVideoService))]
        public void A_recording_is_registered_and_listed_for_its_course(System.Type kind)
        {
            VideoInterface video = (VideoInterface)System.Activator.CreateInstance(kind);
            video.UgID = System.Guid.NewGuid().ToString("N");
            video.FileName = "第一课";

            Assert.True(video.VideoRecord_Insert());

            JArray list = video.Get_video_List("a1");
            Assert.Contains(list, record => (string)record["ResId"] == video.UgID && (string)record["ResName"] == "第一课");
            Assert.Empty(video.Get_video_List("no-such-course"));
        }
    }
}

using System.Linq;
using bbtPublic;
using Newtonsoft.Json.Linq;
using Stubs;
using Xunit;

namespace bbtPublic.Tests
{
    /// <summary>
    /// Both kinds of recording appliance, against their stand-ins and the interface server replacement.
    /// </summary>
    [Collection("stubs")]
    public class ApplianceTests
    {
        private readonly Stubs stubs;

        public ApplianceTests(Stubs stubs)
        {
            this.stubs = stubs;
            Common.SignIn();
        }

        [Fact]
        public void VideoService_records_a_lesson_and_the_appliance_reports_the_file()
        {
            bbtConfig.vedioIp = "127.0.0.1:8090";
            VideoService video = new VideoService();
            int heartbeats = stubs.Video.Heartbeats;
            System.Func<int> reports = () => stubs.Server.Reports("functionAction").Count(r => r["dataId"] == "SK_0032" && r["dataName"] == "微课录制");
            int before = reports();
            string message = "";

            Assert.True(video.StartRssTask("公开课", ref message));
            Assert.Equal("开始录制", message);
            Assert.Equal(32, video.TaskId.Length);
            Assert.Equal(video.TaskId, (string)video.returnData["uuid"]);
            Common.Until(() => stubs.Video.Heartbeats > heartbeats);
            Common.Until(() => reports() > before);

            string guid = video.UgID;
            Assert.False(video.StartRssTask("再次", ref message));
            Assert.Equal("一体机正在执行录制任务，无法再次启动录制任务！", message);

            Assert.True(video.StopTask());
            Assert.False(video.StopTask());
            Assert.Contains(video.GetFileList(), file => (string)file["guid"] == guid && (string)file["fileName"] == "公开课");
            Assert.Equal("公开课", (string)VideoConfig.Get_FileInfo(guid)["fileName"]);
            Assert.Empty(VideoConfig.Get_FileInfo("unknown"));
            Assert.Equal("100%", VideoConfig.Get_Degree(guid));
        }

        [Fact]
        public void SHVideoService_records_a_lesson_and_queries_its_status()
        {
            bbtConfig.vedioIp = "127.0.0.1:8091";
            SHVideoService video = new SHVideoService();
            int heartbeats = stubs.SHVideo.Heartbeats;
            string message = "";

            Assert.True(video.StartRssTask("", ref message));
            Assert.Equal("开始录制", message);
            Common.Until(() => stubs.SHVideo.Heartbeats > heartbeats);
            Assert.True(video.StopTask());
            Assert.False(video.StopTask());

            Assert.Contains(video.GetFileList(), file => (string)file["guid"] == video.UgID && (string)file["fileName"] == video.FileName);
        }

        [Theory]
        [InlineData(typeof(VideoService), "127.0.0.1:8090")]
        [InlineData(typeof(SHVideoService), "127.0.0.1:8091")]
        public void Each_kind_answers_heartbeat_live_url_and_version(System.Type kind, string address)
        {
            bbtConfig.vedioIp = address;
            VideoInterface video = (VideoInterface)System.Activator.CreateInstance(kind);

            Assert.True(video.TellDESStillAlive());
            Assert.Equal("rtmp://" + address + "/live", video.GetLiveUrl());
            Assert.Equal("版本号：stand-in 1.0", video.Get_Version(address));
        }

        [Fact]
        public void The_live_flag_is_set_and_read_back()
        {
            bbtConfig.vedioIp = "127.0.0.1:8090";

            Assert.True(VideoConfig.Set_LiveFlag("true"));
            Assert.Equal("true", VideoConfig.Get_LiveFlag());
        }

        [Fact]
        public void PingIp_reaches_this_machine_only_with_an_address()
        {
            Assert.True(VideoConfig.PingIp("127.0.0.1"));
            Assert.False(VideoConfig.PingIp(""));
        }
    }
}

/*
 * Checks how FunctionStatistic, VideoConfig, VideoService and SHVideoService behave when nothing
 * answers, asserting the fallback values they return and the lines they log. The constructor signs
 * in and points the shared bbtConfig.vedioIp at port 1 on loopback, so every appliance call is
 * refused. Common.LogOf captures what is logged while its action runs.
 */
using bbtPublic;
using Xunit;

namespace bbtPublic.Tests
{
    /// <summary>
    /// Nothing listens on 127.0.0.1 here: every call meets a closed port.
    /// </summary>
    public class OfflineTests
    {
        public OfflineTests()
        {
            Common.SignIn();
            // xUnit builds a new instance per test, so this static setting is reset before each
            // one.
            bbtConfig.vedioIp = "127.0.0.1:1";
        }

        /// <summary>
        /// The last two rows show that an unlisted SK code and a lowercase prefix both give an
        /// empty name.
        /// </summary>
        [Theory]
        [InlineData("0017", "视频录制")]
        [InlineData("SK_0032", "微课录制")]
        [InlineData("FC_0035", "上传资源")]
        [InlineData("SK_0035", "")]
        [InlineData("sk_0032", "")]
        public void GetNameByCode_names_each_family_and_nothing_else(string code, string name)
        {
            Assert.Equal(name, FunctionStatistic.GetNameByCode(code));
        }

        [Fact]
        public void A_report_to_an_unreachable_server_is_logged()
        {
            string log = Common.LogOf(() => FunctionStatistic.AddCount("备课包", "预览"));

            // The report goes to port 8081, not to the port set in vedioIp.
            Assert.Contains("http://127.0.0.1:8081/ecp/count/functionStatistics", log);
            Assert.Contains("功能统计【预览】使用次数统计失败：服务器网络不通", log);
        }

        [Fact]
        public void Appliance_calls_to_a_closed_port_give_the_failure_results()
        {
            string log = Common.LogOf(() =>
            {
                Assert.Equal("", VideoConfig.Get_LiveFlag());
                // A failed degree query gives "1%" rather than an empty string.
                Assert.Equal("1%", VideoConfig.Get_Degree("g1"));
                Assert.False(VideoConfig.Set_LiveFlag("1"));
            });

            Assert.Contains("GET http://127.0.0.1:1/getLiveFlag", log);
            Assert.Contains("设置录播主机是否开启直播失败,可能是IP：127.0.0.1:1", log);
        }

        [Fact]
        public void Get_Version_of_a_closed_port_fails()
        {
            string log = Common.LogOf(() => Assert.Equal("", new VideoService().Get_Version("127.0.0.1:1")));

            Assert.Contains("获取一体机版本号出错,可能是IP：127.0.0.1:1", log);
            Assert.StartsWith("获取一体机版本号出错", new SHVideoService().Get_Version("127.0.0.1:1"));
        }

        [Fact]
        public void VideoService_without_upload_settings_refuses_to_start()
        {
            VideoService video = new VideoService();
            string message = "";

            // With no upload settings, the call returns false and reports the reason through the
            // ref message.
            Assert.False(video.StartRssTask("公开课", ref message));
            Assert.Equal("网络连接不畅，请稍后再试!", message);
        }
    }
}

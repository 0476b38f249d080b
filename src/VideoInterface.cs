/*
 * Declares the contract that VideoService implements. Its methods start and stop a recording on
 * the device, tell the server the client is still alive, and query file lists, the live URL, the
 * version and a course's videos. UgID, FileName, TaskId and returnData hold state that a start
 * sets for later calls.
 */
using Newtonsoft.Json.Linq;

namespace bbtPublic
{
    /// <summary>
    /// 视频操作接口
    /// </summary>
    public interface VideoInterface
    {
        #region 属性事件

        string uploadedMethod { set; get; }

        #endregion
        /// <summary>
        /// 通知服务器已经激活
        /// </summary>
        /// <returns>bool</returns>
        bool TellDESStillAlive();

        bool StartRssTask(string strFimeName, ref string strMessage);

        bool StopTask();

        string UgID { set; get; }
        string TaskId { set; get; }  //任务编号(返回的TaskId)  录制
        string FileName { set; get; }

        JArray Get_video_List(string courseListId);

        bool VideoRecord_Insert();

        JObject returnData { set; get; }//返回的数据

        string Get_Version(string strIP);

        JArray GetFileList();

        string GetLiveUrl();
    }
}

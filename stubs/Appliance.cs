// Stand-in for a lesson-recording appliance (a device, which is not rebuilt), for runs and tests on
// this machine only. It answers as the VideoService kind or as the SHVideoService kind. It records no
// video: a start remembers the file named in the request, and a stop adds that file to its list.
using System;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    public class Appliance : StubServer
    {
        private readonly bool _sh;
        private JObject _recording;
        private readonly JArray _files = new JArray();
        private string _liveFlag = "";

        /// <summary>
        /// Heartbeats received.
        /// </summary>
        public int Heartbeats { get; private set; }

        /// <summary>
        /// sh: answer as the SHVideoService kind.
        /// </summary>
        public Appliance(int port, bool sh) : base(port)
        {
            _sh = sh;
            Serve();
        }

        protected override string Answer(string name, string body, Uri url)
        {
            switch (name)
            {
                case "tellDESStillAlive":
                    Heartbeats++;
                    return _sh ? Code("0") : "ok";
                case "startRecordTask":
                    return Start(JObject.Parse(body));
                case "stopRecordTask":
                    return Stop(_sh ? (string)JObject.Parse(body)["resid"] : null);
                case "getRecordStatus":
                    JObject file = File((string)JObject.Parse(body)["resid"]);
                    if (file == null)
                    {
                        return Code("1");
                    }
                    JObject status = (JObject)file.DeepClone();
                    status["code"] = "0";
                    status["desc"] = "recorded";
                    status["recordsize"] = "0";
                    status["status"] = "2";
                    return status.ToString();
                case "getFileList":
                    return _files.ToString();
                case "getLiveUrl":
                    return new JObject { ["url"] = "rtmp://" + url.Authority + "/live" }.ToString();
                case "getProductInfo":
                    return new JObject { [_sh ? "verdesc" : "Version"] = "stand-in 1.0" }.ToString();
                case "setLiveFlag":
                    _liveFlag = body;
                    return "ok";
                case "getLiveFlag":
                    return _liveFlag;
                case "getFileInfo":
                    file = File((string)JObject.Parse(body)["guid"]);
                    return (file == null ? new JArray() : new JArray(file)).ToString();
                case "queryFileUploadDegree":
                    return File((string)JObject.Parse(body)["guid"]) == null ? "0%" : "100%";
            }
            return null;
        }

        private string Start(JObject request)
        {
            if (_recording != null)
            {
                return _sh ? Code("1") : "{\"returnCode\":\"6134\"}";
            }
            _recording = new JObject
            {
                ["guid"] = request[_sh ? "resid" : "guid"],
                ["fileName"] = request[_sh ? "filename" : "fileName"],
                ["uuid"] = Guid.NewGuid().ToString("N"),
                ["starttime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
            };
            if (_sh)
            {
                return Code("0");
            }
            JObject data = new JObject { ["uuid"] = _recording["uuid"] };
            return new JObject { ["returnCode"] = "1000", ["returnData"] = data.ToString() }.ToString();
        }

        /// <summary>
        /// Ends the recording; the SHVideoService kind names it by resid.
        /// </summary>
        private string Stop(string resid)
        {
            bool stopped = _recording != null && (!_sh || (string)_recording["guid"] == resid);
            if (stopped)
            {
                _recording["timelen"] = ((int)(DateTime.Now - DateTime.Parse((string)_recording["starttime"])).TotalSeconds).ToString();
                _files.Add(_recording);
                _recording = null;
            }
            return _sh ? Code(stopped ? "0" : "1") : (stopped ? "1000" : "1001");
        }

        private JObject File(string guid)
        {
            foreach (JObject file in _files)
            {
                if ((string)file["guid"] == guid)
                {
                    return file;
                }
            }
            return null;
        }

        private static string Code(string code)
        {
            return new JObject { ["code"] = code }.ToString();
        }
    }
}

// Replacement for the school platform's interface server (port 8081), for runs and tests on this
// machine only: the upload settings (videoRecordFtpPath), the micro-lesson records
// (videoRecordService) and the statistics reports (the ecp/count/ addresses of ServerConfig).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Web;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    public class InterfaceServer : StubServer
    {
        private readonly JObject _ftp;
        private readonly List<JObject> _records = new List<JObject>();
        private readonly List<KeyValuePair<string, NameValueCollection>> _reports = new List<KeyValuePair<string, NameValueCollection>>();

        public InterfaceServer(string ftpHost, string ftpPort, string ftpUser, string ftpPassword) : base(8081)
        {
            _ftp = new JObject { ["FtpUrl"] = ftpHost, ["FtpPort"] = ftpPort, ["LoginName"] = ftpUser, ["Password"] = ftpPassword };
            Serve();
        }

        /// <summary>
        /// The statistics reports kept so far at one address, such as "functionAction".
        /// </summary>
        public NameValueCollection[] Reports(string name)
        {
            lock (this)
            {
                return _reports.Where(r => r.Key == name).Select(r => r.Value).ToArray();
            }
        }

        protected override string Answer(string name, string body, Uri url)
        {
            if (name == "videoRecordFtpPath")
            {
                return new JObject { ["Result"] = new JArray(_ftp) }.ToString();
            }
            if (name == "videoRecordService")
            {
                return Record(JObject.Parse(body));
            }
            if (!url.AbsolutePath.StartsWith("/ecp/count/"))
            {
                return null;
            }
            NameValueCollection form = HttpUtility.ParseQueryString(body, Encoding.UTF8);
            Console.WriteLine(name + ": " + string.Join("&", form.AllKeys.Select(key => key + "=" + form[key])));
            if (string.IsNullOrEmpty(form["userAccount"]))
            {
                return "{\"code\":\"400\",\"msg\":\"userAccount is missing\"}";
            }
            _reports.Add(new KeyValuePair<string, NameValueCollection>(name, form));
            return "{\"code\":\"200\"}";
        }

        /// <summary>
        /// Operation "1" stores a record; any other lists the records of a user and course.
        /// </summary>
        private string Record(JObject request)
        {
            if ((string)request["Operation"] == "1")
            {
                if (string.IsNullOrEmpty((string)request["ResId"]) || string.IsNullOrEmpty((string)request["CourseListId"]))
                {
                    return "{\"Status\":\"1\"}";
                }
                _records.Add(request);
                return "{\"Status\":\"0\"}";
            }
            IEnumerable<JObject> found = _records.Where(r => (string)r["UserAccount"] == (string)request["UserAccount"]
                && (string)r["CourseListId"] == (string)request["CourseListId"]);
            return new JObject { ["Status"] = "0", ["Result"] = new JArray(found) }.ToString();
        }
    }
}

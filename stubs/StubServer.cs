// Stand-in plumbing, for runs and tests on this machine only: the HttpListener on 127.0.0.1 that the
// interface server replacement and the recording appliance stand-in answer through.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Stubs
{
    public abstract class StubServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        protected StubServer(int port)
        {
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
        }

        /// <summary>
        /// Starts answering; called at the end of a subclass's constructor, once its fields are set.
        /// </summary>
        protected void Serve()
        {
            new Thread(ServeRequests) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The reply to one request, named by the last segment of its path; null answers 404.
        /// </summary>
        protected abstract string Answer(string name, string body, Uri url);

        private void ServeRequests()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                string path = context.Request.Url.AbsolutePath.TrimEnd('/');
                string reply;
                lock (this)
                {
                    reply = Answer(path.Substring(path.LastIndexOf('/') + 1), body, context.Request.Url);
                }
                byte[] data = Encoding.UTF8.GetBytes(reply ?? "not found");
                context.Response.StatusCode = reply == null ? 404 : 200;
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}

using System;
using System.IO;
using System.Threading;
using bbtPublic;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace bbtPublic.Tests
{
    /// <summary>
    /// The example's sign-in, pointed at the stubs on 127.0.0.1, and the day's log.
    /// </summary>
    public static class Common
    {
        public static void SignIn()
        {
            Example.Program.SignIn("");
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

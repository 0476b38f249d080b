using System;
using System.IO;

namespace bbtPublic
{
    /// <summary>
    /// 日志：每个名称（调用方传当天日期）一个文件，放在程序目录下的 Log 文件夹
    /// </summary>
    public class LogText
    {
        private static readonly object _lock = new object();

        private string _path;

        public LogText(string strName)
        {
            _path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", strName + ".log");
        }

        public void ErrWriter(string strMessage)
        {
            Write("错误", strMessage);
        }

        public void ErrWriter(Exception ex)
        {
            ErrWriter(ex, "");
        }

        public void ErrWriter(Exception ex, string strMessage)
        {
            Write("错误", strMessage + " " + ex.GetType().FullName + "：" + ex.Message + Environment.NewLine + ex.StackTrace);
        }

        /// <summary>
        /// 写入一条记录，blnError 为 true 时记为错误
        /// </summary>
        public void LogWriter(string strMessage, bool blnError)
        {
            Write(blnError ? "错误" : "信息", strMessage);
        }

        private void Write(string strLevel, string strMessage)
        {
            lock (_lock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                File.AppendAllText(_path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + strLevel + "] " + strMessage + Environment.NewLine);
            }
        }
    }
}

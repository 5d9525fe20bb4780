/*
 * Single process-wide logger that joins a title and its content with a full-width colon and writes
 * them as one entry through LogHelper.
 */
using Valdavia.Framework.Core;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 业务日志：按标题和内容写入日志文件
    /// </summary>
    public class Log
    {
        private static readonly Log _Instance = new Log();

        public static Log Instance
        {
            get { return _Instance; }
        }

        public void WriteToLog(string title, string content)
        {
            LogHelper.WriteLog(title + "：" + content);
        }
    }
}

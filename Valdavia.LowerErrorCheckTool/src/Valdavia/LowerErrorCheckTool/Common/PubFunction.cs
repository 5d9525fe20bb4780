/*
 * Static helpers: HTTP fetching and URL encoding, normalising the work path, string cleanup,
 * finding, killing and starting processes (including Mono-hosted programs through /proc), debug
 * logging through LogHelper, and deciding whether a cell's text needs translating. The methods
 * keep no shared state; each works on its arguments, AppConfig, NetVisit or the system's process
 * list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.NetworkInformation;
using System.IO;
using System.Diagnostics;
using Newtonsoft.Json;
using Valdavia.Framework.Core;

namespace Valdavia.Framework.Business
{
    public class PubFunction
    {
        // 这里已经直接进行了URLEncode，然后返回
        public static string GetPostData(string sEncodeUrl)
        {
            // Returns whatever NetVisit put into the ref string, or an empty string if it left it
            // untouched.
            string tmpstr = "";
            NetVisit.Instance.GetHttpData(sEncodeUrl, ref tmpstr);
            return tmpstr;
        }

        public static string GetUrlEncode(string s)
        {
            return System.Web.HttpUtility.UrlEncode(s);
        }

        public static Boolean IsConnectedInternet()
        {
            return true;
        }

        public static string WorkPath()
        {
            string workPath=AppConfig.Instance.WorkPath;
            try
            {
                // A trailing backslash is added only when the directory exists, e.g. C:\Work
                // becomes C:\Work\. A missing path is returned as configured. Exceptions are
                // logged and the path is returned unchanged.
                if (Directory.Exists(workPath)) 
                { 
                    if(!workPath.EndsWith("\\")) 
                    { workPath+="\\"; } 
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex);
            }

            return workPath;
        }

        public static string GetClearupString(string oldString)
        {
             StringBuilder sbNew = new StringBuilder(oldString);

             sbNew = sbNew.Replace("\r", "");
             sbNew = sbNew.Replace("\n", "");
             sbNew = sbNew.Replace("\v", "");		// vertical tab
           
           sbNew = sbNew.Replace((char)21, '`');	// 特意做成 `
           sbNew = sbNew.Replace((char)1, '`');	// 特意做成 `
           sbNew = sbNew.Replace("`", "");

            return sbNew.ToString();
        }

        #region 杀掉指定进程名字的所有进程
        /// <summary>
        /// 杀掉指定进程名字的所有进程
        /// </summary>
        /// <param name="sFileName"></param>
        public static void KillExe(string sFileName)
        {
            Process[] procs = Process.GetProcesses();
            // Every matching process is killed, not just the first. A failing Kill throws
            // Win32Exception, which is not caught here and stops the scan.
            for (int i = 0; i < procs.Length; i++)
            {
                // ProcessName carries no ".exe", so sFileName must be given without the extension
                // to match. Under Mono a managed program's process bears the runtime's name (mono-sgen),
                // so its program file is looked for on its command line.
                try
                {
                    if (procs[i].ProcessName == sFileName || MonoProgramName(procs[i]) == sFileName)
                    {
                        procs[i].Kill();
                    }
                }
                catch (InvalidOperationException)
                {
                    // 进程在查看时已退出（其 /proc 项也随之消失：IOException）
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Mono 运行的托管程序：命令行（/proc/&lt;pid&gt;/cmdline）中程序文件的名字（不带扩展名）；其他进程为 null
        /// </summary>
        private static string MonoProgramName(Process proc)
        {
            // /proc/<pid>/cmdline holds NUL-separated arguments, and element 0 is the runtime
            // itself. The first later argument that does not start with "-" is taken as the
            // program. "mono\0--debug\0/opt/app/Tool.exe\0" gives "Tool". Backslashes are made
            // slashes so that Windows-style paths split correctly.
            string cmdline = "/proc/" + proc.Id + "/cmdline";
            if (!proc.ProcessName.StartsWith("mono") || !File.Exists(cmdline))
                return null;
            string[] args = File.ReadAllText(cmdline).Split('\0');
            for (int i = 1; i < args.Length; i++)
            {
                if (!args[i].StartsWith("-"))
                    return Path.GetFileNameWithoutExtension(args[i].Replace('\\', '/'));
            }
            return null;
        }

        #endregion


        public static bool ShellExec(string fileName, string param)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = fileName;
            // Quoting passes param as one argument even if it contains spaces. The method returns
            // as soon as the process has started, without waiting. Only Win32Exception is caught;
            // other exceptions propagate.
            startInfo.Arguments = "\"" + param + "\"";
            try
            {
                Process proc = Process.Start(startInfo);

                return true;
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                Console.WriteLine("系统找不到指定的程序文件。\r{0}", e);
                return false;
            }
        }

        /// <summary>
        /// 将多个变量中的字符串加入到List 里面
        /// </summary>
        /// <param name="sArray"></param>
        /// <returns></returns>
        public static List<string> AddToList(params string[] sArray)
        {
            List<string> sList = new List<string>();
            // Called with no arguments, params gives an empty array and so an empty list. An
            // explicit null array makes the Length check throw.
            if (sArray.Length > 0)
            {
                foreach (string aString in sArray)
                {
                    sList.Add(aString);
                }
            }

            return sList;
        }

        #region 调试信息
        public static void TestMsg(string msg)
        {
            LogHelper.DebugLog(msg);
        }

        public static void TestMsg(Exception ex)
        {
            LogHelper.WriteLog(ex);
        }

        public static void TestMsg(string msg, Exception ex)
        {
            LogHelper.WriteLog(msg, ex);
        }

        /// <summary>
        /// 调试信息：非字符串的值以JSON记录
        /// </summary>
        public static void TestMsg(string msg, object value)
        {
            // Strings are appended as they are; other values are serialized to JSON. A null value
            // is written as "null".
            LogHelper.DebugLog(msg + (value as string ?? JsonConvert.SerializeObject(value)));
        }

        public static void TestEnterMethod(string methodName)
        {
            LogHelper.DebugLog("进入方法：" + methodName);
        }

        public static void TestExitMethod(string methodName)
        {
            LogHelper.DebugLog("退出方法：" + methodName);
        }

        public static void LogStandAloneMatchSentTY(string msg, List<StandAloneMatchSentTY> matchSents)
        {
            TestMsg(msg, matchSents);
        }

        public static void LogStandAloneMatchTermTY(string msg, List<StandAloneMatchTermTY> matchTerms)
        {
            TestMsg(msg, matchTerms);
        }
        #endregion

        /// <summary>
        /// 单元格内容是否需要翻译：公式、空白和不含文字的内容（如数字）不需要翻译
        /// </summary>
        public static bool NeedTrans(string cellText)
        {
            // Formulas are detected only when "=" is the very first character, so " =A1" falls
            // through to the letter check and returns true. "=SUM(A1)" and "123.45" return false,
            // while "12kg" returns true. char.IsLetter also counts CJK characters.
            if (cellText == null || cellText.Trim().Length == 0 || cellText.StartsWith("="))
            {
                return false;
            }
            foreach (char c in cellText)
            {
                if (char.IsLetter(c))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 进程sFileName（不带扩展名）是否已有标题包含appName和windowTitle的窗口
        /// </summary>
        public static bool IsExsitsExe(string sFileName, string appName, string windowTitle)
        {
            // Both substrings must occur in the main window title, and an empty string matches any
            // title. Processes without a main window have an empty title, so they match only when
            // both arguments are empty.
            foreach (Process proc in Process.GetProcessesByName(sFileName))
            {
                if (proc.MainWindowTitle.Contains(appName) && proc.MainWindowTitle.Contains(windowTitle))
                {
                    return true;
                }
            }
            return false;
        }
    }
}

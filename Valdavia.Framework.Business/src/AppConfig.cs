/*
 * Single shared instance built once by the private constructor, exposing the assembly's folder and
 * a fixed application name.
 */
using System.IO;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 应用程序配置：工作目录为加载的插件程序集所在目录（以目录分隔符结尾）
    /// </summary>
    public class AppConfig
    {
        private static AppConfig _Instance = new AppConfig();

        public static AppConfig Instance
        {
            get { return _Instance; }
        }

        private AppConfig()
        {
            // Location is the assembly file's path; the trailing separator lets callers append a
            // file name directly, e.g. WorkPath + "a.ini".
            WorkPath = Path.GetDirectoryName(typeof(AppConfig).Assembly.Location) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// 工作目录
        /// </summary>
        public string WorkPath { get; private set; }

        /// <summary>
        /// 应用程序名称
        /// </summary>
        public string AppName
        {
            get { return "TCloud"; }
        }
    }
}

/*
 * Loads the log4net configuration once, on first access to Instance, and hands out named log4net
 * loggers. LogPath must be set before that first access to take effect; otherwise Log.config in
 * the application base directory is used.
 */
using System;
using log4net;
using log4net.Config;
using System.IO;

namespace Valdavia.Framework.Core
{
    /// <summary>
    /// 日志管理(用于项目配置)
    /// </summary>
    public sealed class LogManager
    {
        /// <summary>
        /// 获取日志管理的唯一对象
        /// </summary>
        #region private static LogManager _Instance
        private static LogManager _Instance;
        #endregion


        #region public static string LogPath
        private static string _LogPath;

        public static string LogPath
        {
            get { return LogManager._LogPath; }
            set { LogManager._LogPath = value; }
        }
        #endregion

        #region public static LogManager Instance
        public static LogManager Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new LogManager();
                }

                return _Instance;
            }
        }
        #endregion

        #region private LogManager()
        private LogManager()
        {
            this.LoadConfig();
        }

        /// <summary>
        /// 加载log4net日志控制器
        /// </summary>
        private void LoadConfig()
        {
            try
            {
                // An empty path falls back to the default and is stored back into LogPath, so
                // later reads show the file actually used.
                if (string.IsNullOrEmpty(LogPath))
                {
                    string baseDir = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
                    LogPath = Path.Combine(baseDir, "Log.config");
                }

                FileInfo fileInfo = new FileInfo(LogPath);
                // log4net keeps watching the file, so edits to it are applied without a restart.
                XmlConfigurator.ConfigureAndWatch(fileInfo);
            }
            catch
            {
                // Any failure while locating or loading the file surfaces as this
                // ApplicationException.
                throw new ApplicationException("未找到Log.config,请重新安装修复此问题.");
            }
        }
        #endregion

        #region public ILog GetLogger(string name)
        public ILog GetLogger(string name)
        {
            return log4net.LogManager.GetLogger(name);
      
        }
        #endregion
    }
}

/*
 * Declares the attributes that switch on logging interception and the static log helpers that
 * AopProxy writes through. LogAopAttribute decides, per class, whether AopProxy logs every method
 * or only marked ones. LogHelper's loggers are fetched through LogManager.Instance during
 * LogHelper's type initialization, which loads the log4net configuration before any message is
 * written.
 */
using System;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Activation;

namespace Valdavia.Framework.Core
{
    /// <summary>
    /// 是否解析全部
    /// </summary>
    public class LogAopAttribute : ProxyAttribute
    {
        private bool _IsAll;

        public bool IsAll
        {
            get { return _IsAll; }
            set { _IsAll = value; }
        }

        /// <summary>
        /// Each object creation gets its own AopProxy carrying the IsAll value current at that
        /// moment.
        /// </summary>
        public override MarshalByRefObject CreateInstance(Type serverType)
        {
            AopProxy realProxy = new AopProxy(serverType, IsAll);
            return realProxy.GetTransparentProxy() as MarshalByRefObject;
        }
    }

    /// <summary>
    /// 用户自定义函数日志解析
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class LogAopMethodAttribute : Attribute
    {

    }


    /// <summary>
    /// 用户自定义函数不日志解析
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class NoLogAopMethodAttribute : Attribute
    {

    }

    /// <summary>
    /// 写入日志的函数
    /// </summary>
    public class LogHelper
    {
        public readonly static log4net.ILog LogInfo = LogManager.Instance.GetLogger("loginfo");
        public readonly static log4net.ILog LogError = LogManager.Instance.GetLogger("logerror");
        public readonly static log4net.ILog LogDebug = LogManager.Instance.GetLogger("logdebug");

        /// <summary>
        /// 日志记录
        /// </summary>
        public static void WriteLog(Exception ex)
        {
            // A message is sent only when the logger's level allows it, so a disabled level costs
            // just this check.
            if (LogHelper.LogError.IsErrorEnabled)
            {
                LogHelper.LogError.Error(string.Empty, ex);
            }
        }

        /// <summary>
        /// 日志记录
        /// </summary>
        public static void WriteLog(string info)
        {
            if (LogHelper.LogInfo.IsInfoEnabled)
            {
                LogHelper.LogInfo.Info(info);
            }
        }

        /// <summary>
        /// 日志记录
        /// </summary>
        public static void WriteLog(string info, Exception se)
        {
            if (LogHelper.LogError.IsErrorEnabled)
            {
                LogHelper.LogError.Error(info, se);
            }
        }

        /// <summary>
        /// 调试日志
        /// </summary>
        public static void DebugLog(string info)
        {
            if (LogHelper.LogDebug.IsDebugEnabled)
            {
                LogHelper.LogDebug.Debug(info);
            }
        }

        /// <summary>
        /// 错误日志
        /// </summary>
        public static void DebugLog(string info, Exception se)
        {
            // Unlike the other methods, this one has no level check and writes at Error level on
            // the debug logger, so it follows that logger's Error threshold.
            LogHelper.LogDebug.Error(info, se);
        }
    }
}

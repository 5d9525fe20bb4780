/*
 * Adds nothing to log4net's RollingFileAppender and inherits all its behavior.
 */
using log4net;
using log4net.Config;
using log4net.Appender;
using log4net.Layout;

namespace Valdavia.Framework.Core
{
    public class RollingFileAppenderBase : RollingFileAppender 
    { 
        
    }
}

/*
 * Intercepts calls on objects created through LogAopAttribute. The constructor call builds the
 * real object, and each later method call is forwarded to it by reflection. IsAll, fixed when the
 * proxy is built, decides together with the LogAopMethod and NoLogAopMethod attributes on the
 * called method whether a failure is written through LogHelper. Failures never leave Invoke as
 * thrown exceptions; they are packed into the return message, so the runtime rethrows them at the
 * caller.
 */
using System;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Activation;
using System.Reflection;

namespace Valdavia.Framework.Core
{
    public class AopProxy : RealProxy
    {
        /// <summary>
        /// 是否做截获
        /// </summary>
        bool IsAll;

        public AopProxy(Type serverType, bool isAll)
            : base(serverType)
        {
            this.IsAll = isAll;
        }

        public override IMessage Invoke(IMessage msg)
        {
            // The constructor call arrives first. It creates the real server object and stores the
            // result as this proxy's stub data before the construction reply goes back.
            if (msg is IConstructionCallMessage)
            {
                IConstructionCallMessage ctor = msg as IConstructionCallMessage;
                IConstructionReturnMessage ctorReturnMessage =
                    this.InitializeServerObject(msg as IConstructionCallMessage);
                SetStubData(this, ctorReturnMessage.ReturnValue);
                return ctorReturnMessage;
            }
            else
            {
                IMethodCallMessage callMessage = msg as IMethodCallMessage;
                IMessage message = null;

                // Example: IsAll false with LogAopMethod on the method gives true; IsAll true with
                // NoLogAopMethod on the method gives false. It stays false if an attribute lookup
                // throws.
                bool isLog = false;

                try
                {
                    //截获全部或方法定义有日志属性
                    if ((this.IsAll) || (Attribute.GetCustomAttribute(callMessage.MethodBase, typeof(LogAopMethodAttribute)) != null))
                    {
                        //不是截获全部或方法未定义不截获属性
                        if ((!this.IsAll) || (Attribute.GetCustomAttribute(callMessage.MethodBase, typeof(NoLogAopMethodAttribute)) == null))
                        {
                            isLog = true;
                        }
                    }

                    // The same array goes to Invoke and to ReturnMessage, so values written back
                    // for ref or out parameters reach the caller.
                    object[] outArgs;
                    // Exceptions thrown by the target reach the catch wrapped in
                    // TargetInvocationException, so the inner exception is what gets logged and returned.
                    object returnValue = callMessage.MethodBase.Invoke(this.GetUnwrappedServer(), outArgs = callMessage.Args);

                    message = new ReturnMessage(returnValue, outArgs, outArgs.Length, callMessage.LogicalCallContext, callMessage);

                }
                catch (Exception ex)
                {
                    Exception e = (ex is TargetInvocationException && ex.InnerException != null) ? ex.InnerException : ex;
                    if (isLog)
                    {
                        LogHelper.WriteLog(e);
                    }
                    message = new ReturnMessage(e, callMessage);
                }

                return message;

            }
        }

        private IMessage InvokeMessage(IMethodCallMessage callMsg)
        {
            //IMethodReturnMessage 接口提供方法调用返回的信息。在方法返回后 RealProxy 必须通过调用 ReturnMessage 类构检 IMethodReturnMessage 对象生成返回消息。客户端接收到 IMethodReturnMessage。 

            object returnValue = callMsg.MethodBase.Invoke(this.GetUnwrappedServer(), callMsg.Args);
            IMessage retMessage = new ReturnMessage(returnValue, new System.Object[0], 0, null, callMsg);
            return retMessage;
        }
    }

    /// <summary>
    /// 日志解析的上下文
    /// </summary>
    public class ContextObject : ContextBoundObject
    {
    }
}

/*
 * Serializes chosen methods of objects created through LockAopAttribute, such as subclasses of
 * LockContextBoundObject. The attribute hands out a transparent proxy. The proxy's Invoke builds
 * the real object on the construction call, then forwards each method call by reflection. Methods
 * marked LockAopMethod run inside a lock on that proxy. Failures are unwrapped and returned in the
 * reply message without logging.
 */
using System;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Activation;

namespace Valdavia.Framework.Core
{
    /// <summary>
    /// 上下文同步标签
    /// </summary>
    public class LockAopProxy : RealProxy
    {
        public LockAopProxy(Type serverType) : base(serverType) { }

        public override IMessage Invoke(IMessage msg)
        {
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
                try
                {
                    // Marked methods lock the transparent proxy, so two marked calls on one
                    // instance run one at a time; unmarked methods take no lock and may run
                    // alongside them.
                    if (Attribute.GetCustomAttribute(callMessage.MethodBase,typeof(LockAopMethodAttribute))!=null)
                    {
                        lock (this.GetTransparentProxy())
                        {
                            message = this.InvokeMessage(callMessage);
                        }
                    }
                    else
                    {
                        message = this.InvokeMessage(callMessage);
                    }
                }
                catch (Exception e)
                {
                    // Reflection wraps the target's exception in TargetInvocationException; the
                    // inner one is returned so the caller sees the original exception type.
                    Exception inner = (e is System.Reflection.TargetInvocationException && e.InnerException != null) ? e.InnerException : e;
                    message = new ReturnMessage(inner, callMessage);
                }
                return message;
            }
        }

        private IMessage InvokeMessage(IMethodCallMessage callMsg)
        {
            object[] outArgs = callMsg.Args;
            object returnValue = callMsg.MethodBase.Invoke(this.GetUnwrappedServer(), outArgs);
            IMessage retMessage = new ReturnMessage(returnValue, outArgs, outArgs.Length, callMsg.LogicalCallContext, callMsg);
            return retMessage;
        }
    }

    /// <summary>
    /// 属性标签
    /// </summary>
    public class LockAopAttribute : ProxyAttribute
    {
        /// <summary>
        /// The runtime calls this when a type carrying the attribute is created with new. The
        /// caller receives the proxy, and the real object is built when the construction message
        /// reaches Invoke.
        /// </summary>
        public override MarshalByRefObject CreateInstance(Type serverType)
        {
            LockAopProxy realProxy = new LockAopProxy(serverType);
            return realProxy.GetTransparentProxy() as MarshalByRefObject;
        }
    }

    /// <summary>
    /// 用户自定义函数同步标识
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class LockAopMethodAttribute : Attribute
    {

    }
}

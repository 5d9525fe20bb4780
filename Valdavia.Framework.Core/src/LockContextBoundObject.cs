using System;

namespace Valdavia.Framework.Core
{
    /// <summary>
    /// 有锁同步的上下文
    /// </summary>
    [LockAop()]
    public class LockContextBoundObject : ContextBoundObject
    {

    }
}

/*
 * Loads protq.dll once through a lazily created singleton and forwards two calls to its exports:
 * ReSizeForm with no arguments and LoadProTQ with an IntPtr. Each call resolves its export by name
 * when invoked and does nothing if the export cannot be found.
 */
using Valdavia.Framework.Core;
using Valdavia.Framework.Utility;
using System;

namespace Valdavia.Framework.Business
{
    public class ProTQ
    {

        #region Api
        private const string DllName = "protq.dll";

        private delegate void TReSizeForm();
        private TReSizeForm _ReSizeForm;

        private delegate void TLoadProTQ(IntPtr iHandle);
        private TLoadProTQ _LoadProTQ;
        #endregion

        #region Member
        /// <summary>
        /// Handle from DllLoader.LoadLibrary; it is 0 after a failed load, which is only logged.
        /// </summary>
        private int _DllHandle;
        #endregion
        #region _ProTQ
        private static ProTQ _ProTQ;
        #endregion
        #region 构造
        private ProTQ()
        {
            _DllHandle = DllLoader.LoadLibrary(PubFunction.WorkPath() + DllName);
            if (_DllHandle == 0)
            {
                PubFunction.TestMsg("ProTQ 模块加载失败");
            }
        }
        #endregion

        /// <summary>
        /// The first access constructs the instance and loads the DLL; later accesses return the
        /// same object.
        /// </summary>
        public static ProTQ Instance
        {
            get
            {
                if (_ProTQ == null)
                    _ProTQ = new ProTQ();
                return _ProTQ;
            }
        }

        public void ReSizeForm()
        {
            _ReSizeForm = (TReSizeForm)DllLoader.GetAddress(_DllHandle, "ReSizeForm", typeof(TReSizeForm));
            if (_ReSizeForm != null)
            {
                _ReSizeForm();
            }
        }

        /// <summary>
        /// Passes iHandle straight to the native LoadProTQ without checking it.
        /// </summary>
        public void LoadProTQ(IntPtr iHandle)
        {
            _LoadProTQ = (TLoadProTQ)DllLoader.GetAddress(_DllHandle, "LoadProTQ", typeof(TLoadProTQ));
            if (_LoadProTQ != null)
            {
                _LoadProTQ(iHandle);
            }
        }


    }
}

/*
 * Fetches HTTP data through the GetHttpData export of a native NetVisit.dll, loaded from the work
 * path on the first read of Instance. The handle is kept, the export is resolved again on every
 * call, and the URL and result are passed as by-ref objects.
 */
using System;
using Valdavia.Framework.Utility;
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 网络访问类
    /// </summary>
    public class NetVisit
    {
        private delegate void TGetHttpData(
            ref object sEncodeUrl,
            ref object sResult);
        private TGetHttpData _GetHttpData;

        private const string DllName = "NetVisit.dll";

        private int _DllHandle = 0;

        private NetVisit()
        {
            _DllHandle = DllLoader.LoadLibrary(PubFunction.WorkPath() + DllName);
            if (_DllHandle == 0) PubFunction.TestMsg("NetVisit 模块加载失败");
        }

        private static NetVisit _NetVisit;

        public static NetVisit Instance
        {
            get
            {
                if (_NetVisit == null) _NetVisit = new NetVisit();
                return _NetVisit;
            }
        }


        public void GetHttpData(string sEncodeUrl, ref string sResult)
        {
            // If the export is not found, sResult keeps the value the caller passed in.
            _GetHttpData = (TGetHttpData)DllLoader.GetAddress(_DllHandle, "GetHttpData", typeof(TGetHttpData));
            if (_GetHttpData != null)
            {
                PubFunction.TestMsg("NetVisit-GetHttpData-Url", sEncodeUrl);
                object oEncodeUrl = sEncodeUrl;
                object wResult = "";
                try
                {
                    _GetHttpData(ref oEncodeUrl, ref wResult);
                    // A null result object gives an empty string; an exception from the native
                    // call is swallowed and also leaves sResult as passed in.
                    if (wResult != null)
                    {
                        sResult = wResult.ToString();
                        PubFunction.TestMsg("NetVisit-GetHttpData-Result", sResult);
                    }
                    else
                    {
                        sResult = "";
                        PubFunction.TestMsg("访问网络-GetHttpData-查词2", "无返回值");
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}

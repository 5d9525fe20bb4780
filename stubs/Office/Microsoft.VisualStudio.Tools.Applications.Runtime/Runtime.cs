// Stand-in for the VSTO 3.0 runtime interfaces (Microsoft.VisualStudio.Tools.Applications.Runtime),
// which are not served here: the contracts between a host and the add-in's generated ThisAddIn code.
using System;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    public interface IRuntimeServiceProvider
    {
        object GetService(Type serviceType);
    }

    public interface IHostItemProvider
    {
        void GetHostObject(string primaryType, string primaryCookie, out object hostObject);
    }

    public interface ICachedDataProvider
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object hostItem);
        void StartCaching(object hostItem, string dataItem);
        void StopCaching(object hostItem, string dataItem);
        bool IsCached(object hostItem, string dataItem);
        bool NeedsFill(object hostItem, string dataItem);
    }

    public interface IStartup
    {
        void Initialize();
        void FinishInitialization();
        void InitializeDataBindings();
        void OnShutdown();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index) { Index = index; }
        public int Index { get; private set; }
    }
}

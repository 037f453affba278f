// Stand-in for MugenInjection's DefaultInjectorSetting. This container scans no assemblies: it holds
// only what the modules handed to it bind, whatever these switches say.
using MugenInjection.Interface;

namespace MugenInjection.Core
{
    public class DefaultInjectorSetting : IInjectorSetting
    {
        public bool IsAutoScanAssembly { get; set; }

        public bool IsAutoLoadModuleEnabled { get; set; }

        public bool ThrowErrorIfNotLoadAssembly { get; set; }
    }
}

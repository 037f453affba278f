// Stand-in for MugenInjection's DefaultInjectorSetting. The Autofac container behind MugenInjector scans
// no assemblies and loads no modules by itself: it holds only what the modules handed to it bind.
namespace MugenInjection.Core
{
    public class DefaultInjectorSetting
    {
        public bool IsAutoScanAssembly { get; set; }

        public bool IsAutoLoadModuleEnabled { get; set; }

        public bool ThrowErrorIfNotLoadAssembly { get; set; }
    }
}

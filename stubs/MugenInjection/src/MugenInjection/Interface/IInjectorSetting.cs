// Stand-in for MugenInjection's IInjectorSetting: the switches a container is built with.
namespace MugenInjection.Interface
{
    public interface IInjectorSetting
    {
        bool IsAutoScanAssembly { get; set; }

        bool IsAutoLoadModuleEnabled { get; set; }

        bool ThrowErrorIfNotLoadAssembly { get; set; }
    }
}

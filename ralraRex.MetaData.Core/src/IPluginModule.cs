namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Модуль, который запускается командой меню или кнопкой панели приложения.
    /// </summary>
    public interface IPluginModule
    {
        void Execute();
    }
}

namespace ralraRex.MetaData.Core.Enums
{
    /// <summary>
    /// Что делает кнопка приложения: открывает форму плагина (PluginCode) или запускает модуль
    /// (NetType).
    /// </summary>
    public enum EActionButtonApp
    {
        AppForm = 0,
        AppModule = 1
    }
}

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Решает, показывать ли элемент формы плагина (таблицу, команду) для её таблицы metaGrid.
    /// </summary>
    public interface IVisible
    {
        bool IsVisible(IPluginForm pluginForm, MetaGrid metaGrid);
    }
}

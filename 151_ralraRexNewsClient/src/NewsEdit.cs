/*
 * Grid action that opens the selected news item in the editor, and is available only while a row
 * is selected.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.News.Client
{
    /// <summary>Действие списка новостей: правка выбранной новости.</summary>
    public class NewsEdit : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // The selected row is wrapped so that the controller can load the news by that row's
            // Guid.
            new NewsController(gridController).Edit(new DataRowItem(gridController, row), EEditMode.Edit);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // With no selected row there is nothing to load, so the action is disabled.
            return row != null;
        }
    }
}

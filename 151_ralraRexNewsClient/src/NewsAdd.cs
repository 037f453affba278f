/*
 * Grid action that opens the news editor for a new, empty news item and is always enabled.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.News.Client
{
    /// <summary>Действие списка новостей: новая новость.</summary>
    public class NewsAdd : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // A null row item together with New makes the controller build a fresh NEWS instead of
            // loading one.
            new NewsController(gridController).Edit(null, EEditMode.New);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}

/*
 * DevExpress grid that creates its own main view: a read-only GridView without the group panel. It
 * also carries the GridController it belongs to, which GridControlPanel assigns.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Таблица формы плагина; знает свой GridController.
    /// </summary>
    public class GridControlEx : GridControl
    {
        public GridControlEx()
        {
            GridView view = new GridView(this);
            view.OptionsBehavior.Editable = false;
            view.OptionsView.ShowGroupPanel = false;
            MainView = view;
        }

        public GridController GridController { get; internal set; }
    }
}

/*
 * User control with a toolbar above a fill-docked GridControlEx. The constructor links the grid to
 * the given controller and names the panel after the description's Mnemocode, so the controller
 * and its MetaGrid must not be null.
 */
using System.Windows.Forms;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Панель таблицы формы плагина: кнопки действий сверху, таблица под ними.
    /// </summary>
    public class GridControlPanel : UserControl
    {
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly GridControlEx gridControl = new GridControlEx();

        public GridControlPanel(GridController gridController)
        {
            gridControl.GridController = gridController;
            gridControl.Dock = DockStyle.Fill;
            toolStrip.Dock = DockStyle.Top;
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            Controls.Add(gridControl);
            // The toolbar is added after the grid so it docks first at the top and the grid fills
            // the remaining area.
            Controls.Add(toolStrip);
            Dock = DockStyle.Fill;
            Name = gridController.MetaGrid.Mnemocode;
        }

        public ToolStrip ToolStrip
        {
            get { return toolStrip; }
        }

        public GridControlEx GridControl
        {
            get { return gridControl; }
        }
    }
}

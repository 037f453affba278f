using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.QueryExecutor.Client
{
    /// <summary>
    /// Контейнер полос: добавленные элементы (редакторы SQL, таблицы результатов) встают друг под
    /// другом во всю ширину на панели PanelContainer, контейнер прокручивается. Выбранный элемент -
    /// тот, в который последним вошёл фокус.
    /// </summary>
    public class HorizontalTileContainer : UserControl
    {
        private const int TileSpacing = 4;
        private const int MinTileHeight = 60;
        private readonly Panel panelContainer = new Panel();
        private Control selected;

        public HorizontalTileContainer()
        {
            panelContainer.Dock = DockStyle.Top;
            Controls.Add(panelContainer);
        }

        /// <summary>Смена выбранного элемента</summary>
        public event EventHandler ControlSelected;

        public Panel PanelContainer
        {
            get { return panelContainer; }
        }

        public Control Selected
        {
            get { return selected; }
            set
            {
                if (selected == value)
                    return;
                selected = value;
                if (ControlSelected != null)
                    ControlSelected(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Добавляет элемент последней полосой; высота элемента сохраняется.
        /// </summary>
        public void AddControl(Control control)
        {
            control.Dock = DockStyle.Top;
            control.Enter += TileEnter;
            control.SizeChanged += TileSizeChanged;
            panelContainer.Controls.Add(control);
            // Полосы с DockStyle.Top встают в обратном z-порядке: новая уходит вниз.
            control.BringToFront();
            UpdateContainerHeight();
        }

        /// <summary>
        /// Убирает все элементы.
        /// </summary>
        public void ClearContainer()
        {
            while (panelContainer.Controls.Count > 0)
            {
                Control control = panelContainer.Controls[0];
                control.Enter -= TileEnter;
                control.SizeChanged -= TileSizeChanged;
                panelContainer.Controls.RemoveAt(0);
                control.Dispose();
            }
            Selected = null;
            UpdateContainerHeight();
        }

        /// <summary>
        /// Делит видимую высоту поровну между элементами, чтобы все они уместились в окне; при
        /// большом числе элементов остаётся не меньше MinTileHeight на элемент и прокрутка.
        /// </summary>
        public void TryAllLocateInWindow()
        {
            int count = panelContainer.Controls.Count;
            if (count == 0)
                return;
            int height = Math.Max(MinTileHeight, ClientSize.Height / count - TileSpacing);
            foreach (Control control in panelContainer.Controls)
                control.Height = height;
            UpdateContainerHeight();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // Элементы, добавленные в Controls самого контейнера, переносятся на панель полос.
            if (e.Control != panelContainer)
            {
                Controls.Remove(e.Control);
                AddControl(e.Control);
            }
        }

        private void TileEnter(object sender, EventArgs e)
        {
            Selected = (Control)sender;
        }

        private void TileSizeChanged(object sender, EventArgs e)
        {
            UpdateContainerHeight();
        }

        private void UpdateContainerHeight()
        {
            int height = 0;
            foreach (Control control in panelContainer.Controls)
                height += control.Height + control.Margin.Vertical;
            panelContainer.Height = Math.Max(height, 1);
        }
    }
}

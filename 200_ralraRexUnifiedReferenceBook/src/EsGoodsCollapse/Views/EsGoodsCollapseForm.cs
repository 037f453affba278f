/*
 * Shows three goods grids, a filter property grid and a legend, and hands every user action to
 * subscribers instead of acting on its own. Each public event uses custom accessors that store
 * handlers in a private delegate field, so the form can invoke them directly with the goods grid's
 * MinSelectedRowIndex or the selected row indexes. SetDataSource binds the toolbar controls and
 * the three grids to properties of one data source object. Once the form is shown, a timer polls
 * the state callbacks to enable or disable each command.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ralraRex.MetaData.Client;
using System.Collections;
using ralraRex.MetaData.Core;
using ralraRex.UnifiedReferenceBook.Controls;
using ralraRex.Dictionary.Client;

namespace ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Views
{
    public partial class EsGoodsCollapseForm : Form
    {

        #region Поля

        /// <summary>
        /// Each field is null until something subscribes through the matching On* event, so every
        /// call site checks for null first.
        /// </summary>
        private Action<Int32[]> collapse;
        private Action<Int32> confirm;
        private Action<Int32> remove;
        private Action<Int32> attributes;
        private Action<Int32> currentRowChanged;
        /// <summary>
        /// With several subscribers, a multicast Func returns only the last handler's result, so in
        /// practice one handler decides each command's Enabled state.
        /// </summary>
        private Func<Int32, Boolean> setCollapseState;
        private Func<Int32, Boolean> setConfirmState;
        private Func<Int32, Boolean> setRemoveState;
        private Func<Int32, Boolean> setAttributesState;
        private Action<DateTime, DateTime, Boolean, Int32> refresh;        

        #endregion

        #region Инициализация
        
        /// <summary>
        /// Конструктор формы.
        /// </summary>
        public EsGoodsCollapseForm()
        {
            // Fill_legend must run after InitializeComponent because it fills legendView, which
            // only exists once the designer code has run.
            InitializeComponent();
            Fill_legend();
            // Pressing Enter in either date box or in nbTop commits that value to the data source,
            // because these bindings never write back on their own.
            this.period.DateToControl.KeyDown += new KeyEventHandler(TextKeyDown);
            this.period.DateFromControl.KeyDown += new KeyEventHandler(TextKeyDown);
            this.nbTop.KeyDown += new KeyEventHandler(TextKeyDown);
            this.goodsGrid.CurrentRowChanged += new EventHandler(GoodsGridCurrentRowChanged);
            this.goodsGrid.DataGridView.CellDoubleClick+=new DataGridViewCellEventHandler(ButtonAttributesClick);


            // The label is taken out and added again so the hosted controls end up in this order:
            // period label, period, top label, chkAll, nbTop, chkOnlyActive.
            tools.Items.Remove(toolTopLabel);
            tools.Items.Add(new ToolStripControlHost(period));
            tools.Items.Add(toolTopLabel);
            tools.Items.Add(new ToolStripControlHost(chkAll));
            tools.Items.Add(new ToolStripControlHost(nbTop));
            tools.Items.Add(new ToolStripControlHost(chkOnlyActive)); 
        }

        /// <summary>
        /// Установка источника данных.
        /// </summary>
        public void SetDataSource(Object dataSource)
        {
            // The property grid edits the data source object directly and is not routed through
            // the bindings below.
            filterGrid.SelectedObject = dataSource;
            // Each binding is cleared before it is added, so SetDataSource can be called again
            // with a new source without binding the same property twice.
            period.DateFromControl.DataBindings.Clear();
            // The Never update modes mean the date controls and the DateFrom property are not
            // synced automatically; TextKeyDown writes the value on Enter.
            period.DateFromControl.DataBindings.Add(
                new Binding("Value", dataSource, "DateFrom") {
                    DataSourceUpdateMode = DataSourceUpdateMode.Never,
                    ControlUpdateMode = ControlUpdateMode.Never
                }
            );
            period.DateToControl.DataBindings.Clear();
            period.DateToControl.DataBindings.Add(
                new Binding("Value", dataSource, "DateTo") {
                    DataSourceUpdateMode = DataSourceUpdateMode.Never,
                    ControlUpdateMode = ControlUpdateMode.Never
                }
            );
            chkAll.DataBindings.Clear();
            // chkAll is two-way: a click updates All at once, and a change to All updates the box.
            chkAll.DataBindings.Add(
                new Binding("Checked", dataSource, "All") {
                    DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged,
                    ControlUpdateMode= ControlUpdateMode.OnPropertyChanged
                }
            );
            nbTop.DataBindings.Clear();
            // TopN refreshes the box when it changes, but the typed value reaches TopN only when
            // Enter is pressed.
            nbTop.DataBindings.Add(
                new Binding("Value", dataSource, "TopN") {
                    DataSourceUpdateMode = DataSourceUpdateMode.Never,
                    ControlUpdateMode = ControlUpdateMode.OnPropertyChanged
                }
            );
            chkOnlyActive.DataBindings.Clear();
            chkOnlyActive.DataBindings.Add(
                new Binding("Checked", dataSource, "OnlyActive")
                {
                    DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged,
                    ControlUpdateMode = ControlUpdateMode.OnPropertyChanged
                }
            );
            // The three grids are display-only bindings to the Goods, Binds and Unifies
            // properties.
            goodsGrid.DataBindings.Clear();
            goodsGrid.DataBindings.Add(
                new Binding("DataSource", dataSource, "Goods") {
                    DataSourceUpdateMode = DataSourceUpdateMode.Never,
                    ControlUpdateMode = ControlUpdateMode.OnPropertyChanged
                }
            );
            bindGrid.DataBindings.Clear();
            bindGrid.DataBindings.Add(
                new Binding("DataSource", dataSource, "Binds") {
                    DataSourceUpdateMode = DataSourceUpdateMode.Never,
                    ControlUpdateMode = ControlUpdateMode.OnPropertyChanged
                }
            );
            esGrid.DataBindings.Clear();
            esGrid.DataBindings.Add(
                new Binding("DataSource", dataSource, "Unifies")
                {
                    DataSourceUpdateMode = DataSourceUpdateMode.Never,
                    ControlUpdateMode = ControlUpdateMode.OnPropertyChanged
                }
            );
            // Multiple selection on the goods grid lets ButtonCollapseClick pass several rows in
            // one call.
            goodsGrid.DataGridView.MultiSelect = true;
        }

        private void EsGoodsCollapseFormShown(object sender, EventArgs e)
        {
            // Tiles are laid out before the timer starts, so the polling of command states begins
            // only once the form is visible.
            panelContainer.TryAllLocateInWindow();
            timer.Start();
            
            // The form looks for the MdiClient among the main form's controls; if there is none,
            // it keeps its designer size.
            MdiClient parent = null;
            foreach (Control ctrl in AppManager.GetClientMainFormControls())
            {
                parent = ctrl as MdiClient;
                if (parent != null) break;
            }
            if (parent == null) return;


            // Fills the MDI client area, less 7 pixels in each dimension.
            Top = 0;
            Left = 0;
            Width = parent.Width - 7;
            Height = parent.Height - 7;

        }

        #endregion

        #region Переадресация в источник данцых

        private void TextKeyDown(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) return;
            ToDataSource(sender);
        }

        /// <summary>
        /// Relies on the first binding of the sender, which is the one SetDataSource adds to each
        /// control hooked to TextKeyDown.
        /// </summary>
        private void ToDataSource(Object control)
        {
            (control as Control).DataBindings[0].WriteValue();
        }

        #endregion

        #region Панель инструментов и всплывающие окна

        private void ButtonRefreshClick(object sender, EventArgs e)
        {
            // Passes the current control values, not the data source values; the decimal in nbTop
            // is truncated when cast to Int32.
            if (refresh != null) refresh(period.DateFrom, period.DateTo, chkAll.Checked, (Int32)nbTop.Value);
        }

        private void ButtonCollapseClick(object sender, EventArgs e)
        {
            // Gathers the index of every selected row; with no selection, nothing is raised. After
            // OnCollapse, OnRefresh is raised automatically with the current filter values.
            var rows = goodsGrid.SelectedRows;
            if (rows.Length < 1) return;
            var indexes = new Int32[rows.Length];
            Int32 i = 0;
            foreach (var row in rows)
                indexes[i++] = row.Index;
            if (collapse != null) collapse(indexes);
            if (refresh!= null)refresh(period.DateFrom, period.DateTo, chkAll.Checked, (int)nbTop.Value);

        }

        private void ButtonConfirmClick(object sender, EventArgs e)
        {
            // Confirm, remove and attributes act only on goodsGrid.MinSelectedRowIndex, which the
            // designer sets to -1 at start.
            if (confirm != null) confirm(goodsGrid.MinSelectedRowIndex);
        }

        private void ButtonRemoveClick(object sender, EventArgs e)
        {
            if (remove != null) remove(goodsGrid.MinSelectedRowIndex);
        }

        /// <summary>
        /// Also handles CellDoubleClick from the goods grid; DataGridViewCellEventArgs derives from
        /// EventArgs, so one handler serves both events.
        /// </summary>
        private void ButtonAttributesClick(object sender, EventArgs e)
        {
            if (attributes != null) attributes(goodsGrid.MinSelectedRowIndex);
        }
        
        #endregion

        #region Обработка событий окна

        public event Action<Int32[]> OnCollapse
        {
            add { collapse += value; }
            remove { collapse -= value; }
        }

        public event Action<Int32> OnConfirm
        {
            add { confirm += value; }
            remove { confirm -= value; }
        }

        public event Action<Int32> OnRemove
        {
            add { remove += value; }
            remove { remove -= value; }
        }

        public event Action<Int32> OnAttributes
        {
            add { attributes += value; }
            remove { attributes -= value; }
        }

        public event Action<Int32> OnCurrentRowChanged
        {
            add { currentRowChanged += value; }
            remove { currentRowChanged -= value; }
        }

        /// <summary>
        /// The timer calls this with the current row index; a true result enables both the toolbar
        /// button and the popup item.
        /// </summary>
        public event Func<Int32, Boolean> OnSetStateCollapse
        {
            add { setCollapseState += value; }
            remove { setCollapseState -= value; }
        }

        public event Func<Int32, Boolean> OnSetStateConfirm
        {
            add { setConfirmState += value; }
            remove { setConfirmState -= value; }
        }

        public event Func<Int32, Boolean> OnSetStateRemove
        {
            add { setRemoveState += value; }
            remove { setRemoveState -= value; }
        }

        public event Func<Int32, Boolean> OnSetStateAttributes
        {
            add { setAttributesState += value; }
            remove { setAttributesState -= value; }
        }

        public event Action<DateTime, DateTime, Boolean, Int32> OnRefresh
        {
            add { refresh += value; }
            remove { refresh -= value; }
        }

        private void GoodsGridCurrentRowChanged(object sender, EventArgs e)
        {
            if (currentRowChanged != null) currentRowChanged(goodsGrid.MinSelectedRowIndex);
        }

        private void EsGoodsCollapseFormResize(object sender, EventArgs e)
        {
            panelContainer.TryAllLocateInWindow();
        }

        /// <summary>
        /// The base handler runs first and its result is returned unchanged; pressing Enter while
        /// the filter grid is active also redraws that grid and runs a refresh.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            var state = base.ProcessCmdKey(ref msg, keyData); ;
            if (this.ActiveControl != filterGrid || keyData != Keys.Return) return state;
            filterGrid.Refresh();
            ButtonRefreshClick(this, EventArgs.Empty);
            return state;
        }

        #endregion

        #region Текущая строка

        private void TimerTick(object sender, EventArgs e)
        {
            // An MDI child that is not the active one skips polling, so only the focused window
            // re-evaluates its commands.
            if (IsMdiChild && AppManager.GetActiveMdiChild() != this) return;
            var index = goodsGrid.MinSelectedRowIndex;
            // One result sets both the toolbar button and the popup item, keeping the two in step.
            if (setCollapseState != null) toolCollapse.Enabled = popupCollapse.Enabled = setCollapseState(index);
            if (setConfirmState != null) toolConfirm.Enabled = popupConfirm.Enabled = setConfirmState(index);
            if (setRemoveState != null) toolRemove.Enabled = popupRemove.Enabled = setRemoveState(index);
            if (setAttributesState != null) toolAttributes.Enabled = popupAttributes.Enabled = setAttributesState(index);
        }

        public Int32 GetCurrentPosition()
        {
            return goodsGrid.MinSelectedRowIndex;
        }

        /// <summary>
        /// Returns false for an empty or missing list, and when the index is 0 or -1.
        /// </summary>
        public Boolean CanMovePrior()
        {
            var collection = goodsGrid.DataSource as IList;
            return collection != null && collection.Count > 0 && goodsGrid.MinSelectedRowIndex > 0;
        }

        /// <summary>
        /// For a list of 5 rows, index 4 gives false and index 3 gives true; index -1 also gives
        /// true.
        /// </summary>
        public Boolean CanMoveNext()
        {
            var collection = goodsGrid.DataSource as IList;
            return collection != null && collection.Count > 0 && goodsGrid.MinSelectedRowIndex < collection.Count - 1;
        }

        public void MovePrior()
        {
            var current = goodsGrid.MinSelectedRowIndex;
            // The old row is invalidated before the index moves so that it repaints in its new,
            // unselected state.
            goodsGrid.DataGridView.InvalidateRow(current);
            goodsGrid.MinSelectedRowIndex = current - 1;
        }

        public void MoveNext()
        {
            var current = goodsGrid.MinSelectedRowIndex;
            goodsGrid.DataGridView.InvalidateRow(current);
            goodsGrid.MinSelectedRowIndex = current + 1;
        }

        public void RefreshCurrentRow()
        {
            // Only the current goods row is repainted, but the bind and ES grids are invalidated
            // in full.
            goodsGrid.DataGridView.InvalidateRow(goodsGrid.MinSelectedRowIndex);
            bindGrid.DataGridView.Invalidate();
            esGrid.DataGridView.Invalidate();


        }

        #endregion

        /// <summary>
        /// Switches all three grids into waiting mode together; call StopWaiting afterwards to
        /// switch them back.
        /// </summary>
        public void StartWaiting()
        {
            goodsGrid.StartWaiting();
            bindGrid.StartWaiting();
            esGrid.StartWaiting();
        }

        public void StopWaiting()
        {
            goodsGrid.StopWaiting();
            bindGrid.StopWaiting();
            esGrid.StopWaiting();
        }


        /// <summary>
        /// texts holds 7 entries, and the ones at index 0 and 3 are section headers with no image.
        /// The remaining five use keys and images in order: texts 1 and 2 take keys 0 and 1, and
        /// texts 4 to 6 take keys 2 to 4. The items array must have the same length as texts, and
        /// keys and images must each have one entry per non-header text.
        /// </summary>
        public void Fill_legend()
        {
            String[] keys, texts;
            ListViewItem[] items;
            Int32 i;
            Int32 j;
            ImageList imageList;
            
            keys = new[] { "green", "red", "add", "remove","risk" };
            texts = new[] { "Статусы соответствия:", "Расхождение", "Соответствие", 
                            "Статусы связки:","Корректные", "Ошибочные", "Рискованные" };

            items = new ListViewItem[7];
            imageList = new ImageList();

            var images = new Image[] {
                TableEditorCollapse.CheckBadImage,
                TableEditorCollapse.CheckGreenImage,
                (Image)Properties.Resources.ResourceManager.GetObject("add"),
                (Image)Properties.Resources.ResourceManager.GetObject("remove"),
                (Image)Properties.Resources.ResourceManager.GetObject("risk")
                                     };        

            i = 0;
            j = 0;
            foreach (var text in texts) {
                items[i] = new ListViewItem(text);
                // A header still gets its ListViewItem, but i moves on and j does not, so no image
                // is used up.
                if (i == 0 || i == 3) {
                    i++;
                    continue;
                }
                imageList.Images.Add(keys[j], images[j]);
                items[i].ImageKey = keys[j];
                ++i;
                ++j;
            }
            legendView.SmallImageList = imageList;
            legendView.Items.AddRange(items);
        }

    }
    
}

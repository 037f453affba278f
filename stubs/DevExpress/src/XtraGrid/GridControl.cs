// Stand-in for DevExpress.XtraGrid.GridControl: a WinForms control that shows the rows of its
// DataSource through its MainView (a GridView and its kin) in a DataGridView; its KeyDown, Click and
// mouse events are raised as a control's are.
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = -2147483648;

        private readonly TextBox findBox = new TextBox { Dock = DockStyle.Top, Visible = false };
        private readonly Label captionLabel = new Label { Dock = DockStyle.Top, Visible = false, TextAlign = System.Drawing.ContentAlignment.MiddleCenter, Height = 22 };
        private object dataSource;
        private string dataMember = "";
        private BaseView mainView;
        private CurrencyManager currencyManager;
        private int initCount;
        private ISupportInitializeNotification waitingSource;

        public GridControl()
        {
            Presenter = new GridPresenter(this);
            Controls.Add(Presenter);
            Controls.Add(findBox);
            Controls.Add(captionLabel);
            findBox.TextChanged += (s, e) => { var v = mainView as ColumnView; if (v != null) v.FindText = findBox.Text; };
            ViewCollection = new ViewRepositoryCollection(this);
            LevelTree = new GridLevelNode();
            RepositoryItems = new RepositoryItemCollection();
            Size = new System.Drawing.Size(400, 200);
        }

        internal GridPresenter Presenter { get; private set; }

        /// <summary>The data the grid shows: a DataTable, DataView, DataSet (with DataMember), BindingSource or list.</summary>
        [AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get { return dataSource; }
            set { StopWaiting(); dataSource = value; OnDataSourceChanged(); }
        }

        public string DataMember
        {
            get { return dataMember; }
            set { dataMember = value ?? ""; OnDataSourceChanged(); }
        }

        /// <summary>The view the grid shows.</summary>
        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (value != null)
                {
                    if (!ViewCollection.Contains(value)) ViewCollection.Add(value);
                    value.GridControl = this;
                    var cv = value as ColumnView;
                    if (cv != null && initCount == 0) cv.OnDataSourceChanged();
                }
                if (initCount == 0) Presenter.RebuildColumns();
            }
        }
        /// <summary>The view that has the focus (a master row's detail rows are shown by a grid of their own).</summary>
        public BaseView FocusedView { get { return mainView; } }
        public ViewRepositoryCollection ViewCollection { get; private set; }
        public GridLevelNode LevelTree { get; private set; }
        public RepositoryItemCollection RepositoryItems { get; private set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public GridControlNavigator EmbeddedNavigator { get; } = new GridControlNavigator();
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }

        private void OnDataSourceChanged()
        {
            BindCurrencyManager();
            var cv = mainView as ColumnView;
            if (cv != null && initCount == 0) cv.OnDataSourceChanged();
        }

        /// <summary>The rows of the data source (the currency manager's list when the form binds it).</summary>
        internal IList GetDataList()
        {
            if (dataSource == null || !SourceReady()) return null;
            if (currencyManager == null) BindCurrencyManager();
            return currencyManager != null ? currencyManager.List : ListAccess.GetList(dataSource, dataMember);
        }

        internal CurrencyManager GetCurrencyManager() { return currencyManager; }

        /// <summary>
        /// Whether the data source can give its rows: a source still in its initialization (a
        /// BindingSource whose DataSet ends its EndInit later, so its data member is not there yet)
        /// is bound when it raises Initialized, as the real grid waits for it.
        /// </summary>
        private bool SourceReady()
        {
            var init = dataSource as ISupportInitializeNotification;
            if (init == null || init.IsInitialized) return true;
            if (waitingSource == null) { waitingSource = init; init.Initialized += DataSource_Initialized; }
            return false;
        }

        private void StopWaiting()
        {
            if (waitingSource != null) waitingSource.Initialized -= DataSource_Initialized;
            waitingSource = null;
        }

        private void DataSource_Initialized(object sender, EventArgs e)
        {
            StopWaiting();
            if (sender == dataSource) OnDataSourceChanged();
        }

        private void BindCurrencyManager()
        {
            if (currencyManager != null) currencyManager.PositionChanged -= CurrencyManager_PositionChanged;
            currencyManager = null;
            if (dataSource == null || BindingContext == null || !SourceReady()) return;
            try { currencyManager = BindingContext[dataSource, dataMember] as CurrencyManager; }
            catch (ArgumentException) { currencyManager = null; }
            if (currencyManager != null) currencyManager.PositionChanged += CurrencyManager_PositionChanged;
        }

        private void CurrencyManager_PositionChanged(object sender, EventArgs e)
        {
            var cv = mainView as ColumnView;
            if (cv != null && currencyManager.Position >= 0) cv.OnPositionChanged(currencyManager.Position);
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            base.OnBindingContextChanged(e);
            CurrencyManager old = currencyManager;
            BindCurrencyManager();
            if (old != currencyManager && mainView != null && initCount == 0) mainView.RefreshData();
        }

        /// <summary>Reads the data source again.</summary>
        public void RefreshDataSource() { if (mainView != null) mainView.RefreshData(); }

        public void BeginUpdate() { initCount++; }

        public void EndUpdate()
        {
            if (initCount > 0) initCount--;
            if (initCount > 0) return;
            var cv = mainView as ColumnView;
            if (cv != null) cv.OnDataSourceChanged();
            Presenter.RebuildColumns();
        }

        public void BeginInit() { BeginUpdate(); }
        public void EndInit() { EndUpdate(); }

        internal void ShowFindPanel(bool show) { findBox.Visible = show; if (!show) findBox.Text = ""; else findBox.Focus(); }

        internal void ShowCaption(string caption, bool show) { captionLabel.Text = caption; captionLabel.Visible = show; }

        internal void RaiseClick(EventArgs e) { OnClick(e); }
        internal void RaiseDoubleClick(EventArgs e) { OnDoubleClick(e); }
        internal void RaiseMouseDown(MouseEventArgs e) { OnMouseDown(e); }
        internal void RaiseMouseUp(MouseEventArgs e) { OnMouseUp(e); }
        internal void RaiseKeyDown(KeyEventArgs e) { OnKeyDown(e); }
        internal void RaiseKeyUp(KeyEventArgs e) { OnKeyUp(e); }
        internal void RaiseKeyPress(KeyPressEventArgs e) { OnKeyPress(e); }

        /// <summary>Writes the shown rows and columns as tab-separated text that spreadsheets open.</summary>
        public void ExportToXls(string filePath)
        {
            var view = mainView as ColumnView;
            var sb = new StringBuilder();
            if (view != null)
            {
                var cols = view.VisibleColumns;
                for (int i = 0; i < cols.Count; i++) sb.Append(i > 0 ? "\t" : "").Append(cols[i].GetCaption());
                sb.AppendLine();
                for (int h = 0; h < view.RowCount; h++)
                {
                    for (int i = 0; i < cols.Count; i++) sb.Append(i > 0 ? "\t" : "").Append(view.GetRowCellDisplayText(h, cols[i]).Replace('\t', ' ').Replace("\r", " ").Replace("\n", " "));
                    sb.AppendLine();
                }
            }
            File.WriteAllText(filePath, sb.ToString(), Encoding.UTF8);
        }
    }
}

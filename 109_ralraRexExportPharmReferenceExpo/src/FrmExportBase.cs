// Written for the build: the form was missing from the first commit. The export forms of this part
// (FrmTaltaliaExport, FrmTaltaliaExportEx, FrmCustomExport, FrmESFIExport) derive from it: they set
// _exporter and the export folder, the base picks the pharmacy and its stores and runs the export in
// _exportBw, then calls SuccessExport.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.DictionaryControl;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Export.PharmReferenceExport.Client
{
    /// <summary>
    /// Экспорт остатков в справочную
    /// </summary>
    public class FrmExportBase : Form
    {
        protected Label label1;
        protected TextBox txtContractor;
        protected Button btnContractor;
        protected TextBox txtExportDirectory;
        private Label label2;
        private Button btnExportDirectory;
        private Label label3;
        private CheckedListBox clbStores;
        private ProgressBar progressBar;
        private Button btnExport;
        private Button btnClose;

        /// <summary>
        /// Runs the export off the UI thread with progress reporting and cancellation; its
        /// completion handler re-enables the controls.
        /// </summary>
        protected BackgroundWorker _exportBw;
        /// <summary>
        /// Assigned by derived forms; while it is null the Export button stays disabled.
        /// </summary>
        protected ExporterBase _exporter;
        /// <summary>
        /// Kept equal to txtExportDirectory by a TextChanged handler and handed to the worker, so
        /// the worker never reads the control itself.
        /// </summary>
        protected string _exportDirectory;
        /// <summary>
        /// Built by SetContractor from the picked id and name only; null until a pharmacy is
        /// chosen, which keeps Export disabled.
        /// </summary>
        protected CONTRACTOR _itemContractor;

        /// <summary>
        /// Cleared at the start of every run and shown as a warning only after a run that ends
        /// without error.
        /// </summary>
        private readonly StringBuilder _messages = new StringBuilder();

        public FrmExportBase()
        {
            InitializeComponent();
            _exportBw = new BackgroundWorker();
            _exportBw.WorkerReportsProgress = true;
            _exportBw.WorkerSupportsCancellation = true;
            _exportBw.DoWork += OnExportDoWork;
            _exportBw.ProgressChanged += OnExportProgressChanged;
            _exportBw.RunWorkerCompleted += OnExportCompleted;
            // Attached before the derived forms' own handlers, so they save the folder already read.
            txtExportDirectory.TextChanged += delegate { _exportDirectory = txtExportDirectory.Text; };
        }

        /// <summary>
        /// Строки, пропущенные при экспорте (их показывают по его окончании)
        /// </summary>
        public StringBuilder Messages
        {
            get { return _messages; }
        }

        /// <summary>
        /// Аптека, для которой выгружаются остатки; список её складов перечитывается.
        /// </summary>
        protected void SetContractor(long idContractor, string name)
        {
            _itemContractor = new CONTRACTOR();
            _itemContractor.ID_CONTRACTOR = idContractor;
            _itemContractor.NAME = name;
            txtContractor.Text = name;

            clbStores.Items.Clear();
            // All stores are fetched and filtered here by ID_CONTRACTOR. Each store of the
            // pharmacy is added already checked, so the whole pharmacy is exported unless the user
            // unticks some.
            foreach (STORE store in new STORE_BL().GetAll())
                if (store.ID_CONTRACTOR == idContractor)
                    clbStores.Items.Add(new StoreItem(store), true);
            SetControlsState();
        }

        /// <summary>
        /// Экспорт прошёл без ошибок.
        /// </summary>
        protected virtual void SuccessExport()
        {
            MessageBox.Show("Экспорт данных завершен успешно !", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Called on the UI thread before the worker starts, because CheckedItems belongs to the
        /// control.
        /// </summary>
        private long[] CheckedStores()
        {
            List<long> ids = new List<long>();
            foreach (StoreItem item in clbStores.CheckedItems)
                ids.Add(item.Store.ID_STORE);
            return ids.ToArray();
        }

        private void SetControlsState()
        {
            // Export needs an idle worker, a pharmacy, an exporter, a non-empty folder and at
            // least one checked store. The two picker buttons are locked only while an export
            // runs.
            bool busy = _exportBw != null && _exportBw.IsBusy;
            btnExport.Enabled = !busy && _itemContractor != null && _exporter != null
                && !string.IsNullOrEmpty(_exportDirectory) && clbStores.CheckedItems.Count > 0;
            btnContractor.Enabled = !busy;
            btnExportDirectory.Enabled = !busy;
        }

        private void btnContractor_Click(object sender, EventArgs e)
        {
            using (ContractorWrapper wrapper = new ContractorWrapper())
            {
                // Cancelling the picker, or closing it with nothing selected, leaves the current
                // pharmacy and store list unchanged.
                if (wrapper.ShowPlugin(ESelectMode.SelectMode) && wrapper.SelectedItem != null)
                    SetContractor(wrapper.SelectedItem.Id, wrapper.SelectedItem.Text);
            }
        }

        private void btnExportDirectory_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // The dialog opens at the current folder. The choice is written back through the
                // text box, so its TextChanged handlers update the field and the buttons.
                dialog.SelectedPath = txtExportDirectory.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtExportDirectory.Text = dialog.SelectedPath;
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            _messages.Length = 0;
            progressBar.Value = 0;
            // Folder, store ids and pharmacy id are captured here on the UI thread and passed as
            // one object array. _itemContractor is non-null because the button is enabled only
            // after SetContractor. The SetControlsState call that follows sees IsBusy as true and
            // disables the buttons.
            _exportBw.RunWorkerAsync(new object[] { _exportDirectory, CheckedStores(), _itemContractor.ID_CONTRACTOR });
            SetControlsState();
        }

        private void OnExportDoWork(object sender, DoWorkEventArgs e)
        {
            object[] args = (object[])e.Argument;
            // An exception thrown by Export is caught by the BackgroundWorker and arrives in
            // OnExportCompleted as e.Error.
            _exporter.Export((string)args[0], (long[])args[1], (long)args[2]);
        }

        private void OnExportProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Clamped because ProgressBar.Value throws outside Minimum..Maximum; with a range of
            // 0..100, a report of 130 shows 100 and -5 shows 0.
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, e.ProgressPercentage));
        }

        private void OnExportCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The worker is already idle when this handler runs, so the buttons are re-enabled
            // before any message box appears.
            SetControlsState();
            if (e.Cancelled)
                return;
            if (e.Error != null)
            {
                // The exporters report an empty selection as "NoRecords".
                string text = e.Error.Message == "NoRecords" ? "Нет данных для экспорта !" : e.Error.Message;
                MessageBox.Show(text, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Skipped rows are reported first, then SuccessExport runs; derived forms may override
            // it.
            if (_messages.Length > 0)
                MessageBox.Show(_messages.ToString(), "Пропущенные записи", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            SuccessExport();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only requests cancellation; the form goes on closing without waiting for the worker.
            if (_exportBw.IsBusy)
                _exportBw.CancelAsync();
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Wraps a store for the checked list, which displays each item by its ToString.
        /// </summary>
        private class StoreItem
        {
            public readonly STORE Store;

            public StoreItem(STORE store)
            {
                Store = store;
            }

            public override string ToString()
            {
                return Store.NAME;
            }
        }

        /// <summary>
        /// The ItemCheck handler defers SetControlsState through BeginInvoke because ItemCheck
        /// fires before CheckedItems changes. Run afterwards, the check counts the new tick.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtContractor = new TextBox();
            this.btnContractor = new Button();
            this.label2 = new Label();
            this.txtExportDirectory = new TextBox();
            this.btnExportDirectory = new Button();
            this.label3 = new Label();
            this.clbStores = new CheckedListBox();
            this.progressBar = new ProgressBar();
            this.btnExport = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(8, 12);
            this.label1.Text = "Контрагент:";
            this.txtContractor.Location = new Point(100, 9);
            this.txtContractor.ReadOnly = true;
            this.txtContractor.Size = new Size(225, 20);
            this.btnContractor.Location = new Point(331, 8);
            this.btnContractor.Size = new Size(28, 22);
            this.btnContractor.Text = "...";
            this.btnContractor.Click += new EventHandler(this.btnContractor_Click);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(8, 41);
            this.label2.Text = "Каталог:";
            this.txtExportDirectory.Location = new Point(100, 38);
            this.txtExportDirectory.Size = new Size(225, 20);
            this.txtExportDirectory.TextChanged += delegate { SetControlsState(); };
            this.btnExportDirectory.Location = new Point(331, 37);
            this.btnExportDirectory.Size = new Size(28, 22);
            this.btnExportDirectory.Text = "...";
            this.btnExportDirectory.Click += new EventHandler(this.btnExportDirectory_Click);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(8, 68);
            this.label3.Text = "Склады:";
            this.clbStores.CheckOnClick = true;
            this.clbStores.Location = new Point(100, 66);
            this.clbStores.Size = new Size(259, 109);
            this.clbStores.ItemCheck += delegate { BeginInvoke(new MethodInvoker(SetControlsState)); };
            this.progressBar.Location = new Point(11, 185);
            this.progressBar.Size = new Size(348, 18);
            this.btnExport.Location = new Point(203, 222);
            this.btnExport.Size = new Size(75, 23);
            this.btnExport.Text = "Экспорт";
            this.btnExport.Enabled = false;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(284, 222);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Закрыть";
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(367, 257);
            this.Controls.AddRange(new Control[] { this.label1, this.txtContractor, this.btnContractor,
                this.label2, this.txtExportDirectory, this.btnExportDirectory, this.label3, this.clbStores,
                this.progressBar, this.btnExport, this.btnClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmExportBase";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Экспорт остатков";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

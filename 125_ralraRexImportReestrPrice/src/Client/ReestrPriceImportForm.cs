/*
 * Dialog for importing registry prices: the user picks a format loader, a contractor and a file,
 * and Import hands them to a ReestrPriceWorker run on a new thread. Progress and outcome come back
 * as Action values through signalHandler. OnSignal turns them into progress bar updates, control
 * locking, an error box or a final report built from collected Success messages. While the thread
 * is alive the inputs and Close are disabled and closing is refused, and the Cancel button on the
 * status strip calls the worker's Abort. The chosen contractor and the file's directory persist
 * between sessions via Utils.RegistryLoad and RegistrySave.
 */
namespace ralraRex.ImportReestrPrice.Client
{
    using ralraRex.CommonEx.Controls;
    using ralraRex.Controls.NewControls;
    using ralraRex.Dictionary.Client.DictionaryControl;
    using ralraRex.ImportReestrPrice.BusinessObjects;
    using ralraRex.MetaData.Core;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    public class ReestrPriceImportForm : Form
    {
        private Button bClose;
        private Button bImport;
        private ToolStripButton buttonCancel;
        private ComboBox cbLoader;
        private IContainer components;
        private ralraRexButtonEdit beFileName;
        private IGridController gridController;
        private Label label1;
        private Label label2;
        private Label label3;
        private ToolStripProgressBar ssProgress;
        /// <summary>
        /// Public multicast delegate; the constructor subscribes OnSignal, so any code invoking it
        /// drives this form's progress bar and control state.
        /// </summary>
        public Signal signalHandler;
        private StatusStrip status;
        private Thread thread;
        private ucContractorSelect ucContractorSelect;
        private ReestrPriceWorker worker;
        /// <summary>
        /// Collects non-empty Success messages from one run; ShowResults reports them and then
        /// empties it.
        /// </summary>
        private StringBuilder messages = new StringBuilder(string.Empty);

        public ReestrPriceImportForm() : this(null)
        {
        }

        public ReestrPriceImportForm(IGridController grid)
        {
            this.InitializeComponent();
            this.gridController = grid;
            this.cbLoader.Items.Clear();
            // The combo holds exactly these two loaders, and the first is preselected.
            this.cbLoader.Items.Add(new ReestrPriceLoader());
            this.cbLoader.Items.Add(new ReestrPriceLoaderCSV());
            this.cbLoader.SelectedIndex = 0;
            this.signalHandler = (Signal) Delegate.Combine(this.signalHandler, new Signal(this.OnSignal));
            this.buttonCancel = new ToolStripButton("Отмена", null, new EventHandler(this.OnButtonCancelClick));
            this.buttonCancel.Dock = DockStyle.Left;
            this.status.Items.Insert(0, this.buttonCancel);
            this.ssProgress.Dock = DockStyle.Fill;
            // Stretches the progress bar over the strip width left after the Cancel button, less a
            // fixed margin.
            this.ssProgress.Size = new Size((this.status.Width - this.buttonCancel.Width) - 0x2b, this.ssProgress.Size.Height);
            this.ucContractorSelect.IdContractor = Utils.GetLong(Utils.RegistryLoad("REESTR_PRICE_IMPORT_CONTRACTOR", null));
            // Restores a directory, not a file; since File.Exists is false for a directory, Import
            // stays disabled until a file is chosen.
            this.beFileName.Text = Utils.RegistryLoad("REESTR_PRICE_IMPORT_DIRECTORY", null);
            this.SetControlsState();
        }

        private void bClose_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        private void bImport_Click(object sender, EventArgs e)
        {
            // A fresh worker is made per click; it stays referenced so the Cancel button can abort
            // it.
            this.worker = new ReestrPriceWorker();
            IReestrPriceLoader loader = this.GetLoader();
            // Repeats the check SetControlsState uses for enabling Import, plus a selected loader;
            // if any part fails, the click does nothing.
            if (File.Exists(this.beFileName.Text) && (this.ucContractorSelect.IdContractor != 0L) && (loader != null))
            {
                this.worker.FileName = this.beFileName.Text;
                this.worker.IdContractor = this.ucContractorSelect.IdContractor;
                this.worker.Form = this;
                this.worker.Loader = loader;
                this.thread = new Thread(new ThreadStart(this.worker.Start));
                this.thread.Start();
                // Called after Start, so the new thread counts as not Stopped and the controls
                // lock at once.
                this.SetControlsState();
            }
        }

        private void beFileName_ButtonClick(object sender, EventArgs e)
        {
            string awFilter = @"Все|*.*";
            IReestrPriceLoader loader = this.GetLoader();
            if (loader != null)
            {
                // The loader's filter is placed first, so the dialog opens on that format, with
                // the catch-all option after it.
                awFilter = loader.Filter + "|" + awFilter;
            }
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = awFilter;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.beFileName.Text = dialog.FileName;
                }
            }
        }

        private void beFileName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                e.Handled = true;
                this.beFileNameProcessKeyEnter();
            }
        }

        /// <summary>
        /// Moves focus to Import instead of importing; returning true lets ProcessCmdKey consume
        /// the Enter.
        /// </summary>
        private bool beFileNameProcessKeyEnter()
        {
            base.ActiveControl = this.bImport;
            return true;
        }

        private void beFileName_TextChanged(object sender, EventArgs e)
        {
            this.SetControlsState();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IReestrPriceLoader GetLoader()
        {
            return (this.cbLoader.SelectedItem as IReestrPriceLoader);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bImport = new System.Windows.Forms.Button();
            this.bClose = new System.Windows.Forms.Button();
            this.ucContractorSelect = new ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.beFileName = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.status = new System.Windows.Forms.StatusStrip();
            this.ssProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.cbLoader = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.status.SuspendLayout();
            this.SuspendLayout();
            // 
            // bImport
            // 
            this.bImport.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.bImport.Location = new System.Drawing.Point(282, 90);
            this.bImport.Name = "bImport";
            this.bImport.Size = new System.Drawing.Size(75, 23);
            this.bImport.TabIndex = 4;
            this.bImport.Text = "Импорт";
            this.bImport.UseVisualStyleBackColor = true;
            this.bImport.Click += new System.EventHandler(this.bImport_Click);
            // 
            // bClose
            // 
            this.bClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.bClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bClose.Location = new System.Drawing.Point(363, 90);
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(75, 23);
            this.bClose.TabIndex = 5;
            this.bClose.Text = "Закрыть";
            this.bClose.UseVisualStyleBackColor = true;
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // ucContractorSelect
            // 
            this.ucContractorSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucContractorSelect.ContractorName = "";
            this.ucContractorSelect.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.EndWith;
            this.ucContractorSelect.IdContractor = 0L;
            this.ucContractorSelect.Location = new System.Drawing.Point(86, 39);
            this.ucContractorSelect.Name = "ucContractorSelect";
            this.ucContractorSelect.Size = new System.Drawing.Size(352, 20);
            this.ucContractorSelect.TabIndex = 1;
            this.ucContractorSelect.OnValueChanged += new System.EventHandler(this.ucContractorSelect_OnValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Контрагент:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Файл:";
            // 
            // beFileName
            // 
            this.beFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.beFileName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.beFileName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.beFileName.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.beFileName.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.beFileName.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.beFileName.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.beFileName.Button.Location = new System.Drawing.Point(332, 0);
            this.beFileName.Button.Name = "internalBtn";
            this.beFileName.Button.Size = new System.Drawing.Size(16, 16);
            this.beFileName.Button.TabIndex = 0;
            this.beFileName.Button.TabStop = false;
            this.beFileName.Button.Text = "...";
            this.beFileName.Button.UseCompatibleTextRendering = true;
            this.beFileName.ButtonShortcut = System.Windows.Forms.Keys.None;
            this.beFileName.DataMember = null;
            this.beFileName.EnterMoveNextControl = false;
            this.beFileName.LastSearchString = "";
            this.beFileName.Location = new System.Drawing.Point(86, 65);
            this.beFileName.Name = "beFileName";
            this.beFileName.NumericOnly = false;
            this.beFileName.SetFromTemplate = false;
            this.beFileName.Size = new System.Drawing.Size(352, 20);
            this.beFileName.TabIndex = 3;
            this.beFileName.Value = "";
            this.beFileName.ButtonClick += new System.EventHandler(this.beFileName_ButtonClick);
            this.beFileName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.beFileName_KeyDown);
            this.beFileName.TextChanged += new System.EventHandler(this.beFileName_TextChanged);
            // 
            // status
            // 
            this.status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ssProgress});
            this.status.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.status.Location = new System.Drawing.Point(0, 116);
            this.status.Name = "status";
            this.status.Size = new System.Drawing.Size(450, 22);
            this.status.SizingGrip = false;
            this.status.TabIndex = 6;
            // 
            // ssProgress
            // 
            this.ssProgress.AutoSize = false;
            this.ssProgress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.ssProgress.Maximum = 0;
            this.ssProgress.Name = "ssProgress";
            this.ssProgress.Size = new System.Drawing.Size(350, 16);
            // 
            // cbLoader
            // 
            this.cbLoader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbLoader.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLoader.FormattingEnabled = true;
            this.cbLoader.Location = new System.Drawing.Point(86, 12);
            this.cbLoader.Name = "cbLoader";
            this.cbLoader.Size = new System.Drawing.Size(352, 21);
            this.cbLoader.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Формат:";
            // 
            // ReestrPriceImportForm
            // 
            this.AcceptButton = this.bImport;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bClose;
            this.ClientSize = new System.Drawing.Size(450, 138);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbLoader);
            this.Controls.Add(this.status);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ucContractorSelect);
            this.Controls.Add(this.beFileName);
            this.Controls.Add(this.bClose);
            this.Controls.Add(this.bImport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReestrPriceImportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Импорт реестровых цен";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ReestrPriceImportForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ReestrPriceImportForm_FormClosing);
            this.status.ResumeLayout(false);
            this.status.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void OnButtonCancelClick(object sender, EventArgs e)
        {
            if (this.worker != null)
            {
                this.worker.Abort();
            }
        }

        private void OnSignal(Action action)
        {
            // The three state-changing actions each reset the progress range to 0..Counter; only
            // Started locks the controls, while Error and Stopped unlock them.
            if ((action.ActionType == ActionType.Started) || ((action.ActionType == ActionType.Error) || (action.ActionType == ActionType.Stopped)))
            {
                this.ssProgress.Minimum = 0;
                this.ssProgress.Maximum = action.Counter;
                if (action.ActionType == ActionType.Started)
                {
                    this.SetControlsState(true);
                }
                else
                {
                    this.SetControlsState(false);
                }
                if (action.ActionType == ActionType.Error)
                {
                    this.ShowError(action.Message);
                }
                if (action.ActionType == ActionType.Stopped)
                {
                    this.ShowResults();
                }
            }
            // Executing advances the bar by Counter rather than setting it, so progress is the
            // running sum of Counter values.
            if (action.ActionType == ActionType.Executing)
            {
                this.ssProgress.Increment(action.Counter);
            }
            // Only Success actions with text are kept; ShowResults treats any kept text as an
            // incomplete import.
            if ((action.ActionType == ActionType.Success) && !string.IsNullOrEmpty(action.Message))
            {
                this.messages.AppendLine(action.Message);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Handles Enter here, before the form's AcceptButton sees it, so Enter in the file box
            // only moves focus to Import.
            if ((base.ActiveControl == this.beFileName) && ((keyData == Keys.Return) && this.beFileNameProcessKeyEnter()))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void ReestrPriceImportForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Saved on every close, including an id of 0 when no contractor is chosen.
            Utils.RegistrySave("REESTR_PRICE_IMPORT_CONTRACTOR", this.ucContractorSelect.IdContractor.ToString());
            // A valid file is saved as its directory, otherwise the raw text; the constructor
            // later puts this value back into the file box.
            if (File.Exists(this.beFileName.Text))
            {
                Utils.RegistrySave("REESTR_PRICE_IMPORT_DIRECTORY", Path.GetDirectoryName(this.beFileName.Text));
            }
            else
            {
                Utils.RegistrySave("REESTR_PRICE_IMPORT_DIRECTORY", this.beFileName.Text);
            }
        }

        private void ReestrPriceImportForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while the thread is alive. bClose is also disabled then.
            if ((this.thread != null) && this.thread.IsAlive)
            {
                e.Cancel = true;
            }
        }

        private void SetControlsState()
        {
            // Anything but exactly Stopped, such as Running or WaitSleepJoin, counts as busy.
            bool block = (this.thread != null) && (this.thread.ThreadState != ThreadState.Stopped);
            this.SetControlsState(block);
        }

        private void SetControlsState(bool block)
        {
            this.cbLoader.Enabled = !block;
            this.buttonCancel.Enabled = block;
            this.ucContractorSelect.Enabled = !block;
            this.beFileName.Enabled = !block;
            this.bClose.Enabled = !block;
            // Import needs an existing file, a contractor id other than 0 and no running import.
            this.bImport.Enabled = (File.Exists(this.beFileName.Text) && (this.ucContractorSelect.IdContractor != 0L)) && !block;
        }

        private void ShowError(string message)
        {
            MessageBox.Show(message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private void ShowResults()
        {
            string str = this.messages.ToString();
            if (!string.IsNullOrEmpty(str))
            {
                InfoScrollableForm.Show("Импорт цен реестра произведен не полностью:", str);
            }
            else
            {
                Logger.ShowInfo("Импорт цен реестра произведен успешно");
            }
            // Empties the buffer so the next run's report starts clean.
            this.messages.Remove(0, this.messages.Length);
        }

        private void ucContractorSelect_OnValueChanged(object sender, EventArgs e)
        {
            this.SetControlsState();
        }
    }
}

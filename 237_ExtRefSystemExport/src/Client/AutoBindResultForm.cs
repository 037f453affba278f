/*
 * Shows the rows an AutoBinder produces while it runs, and lets the user accept or cancel the
 * result. The binder-taking constructor binds the grid to the list and subscribes to NewCode and
 * Complete, and OnLoad starts the run. Binder events reach the UI through Sync, and each NewCode
 * adds a row and updates the progress text. The buttons and the closing handler use
 * _completeEvent, so a run that is still going is cancelled and waited for before the dialog
 * closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace ExtRefSystemExport.Client
{
    public class AutoBindResultForm : Form
    {
        private readonly AutoBinder _binder;
        /// <summary>
        /// Starts unsignalled and is set by OnComplete. WaitOne(0) polls it to test whether the run
        /// has finished.
        /// </summary>
        private readonly ManualResetEvent _completeEvent;

        private IContainer components;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecItems;
        private Panel pBottom;
        private Button bCancel;
        private Button bOK;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel tsslStatus;

        public List<AutoBindedCodes> List { get { return _list; } }
        private readonly List<AutoBindedCodes> _list = new List<AutoBindedCodes>();
        
        public AutoBindResultForm()
        {
            InitializeComponent();
            
            tecItems.DataGridView.CellFormatting += OnCellFormatting;
            tecItems.DataGridView.CurrentCellDirtyStateChanged += OnCurrentCellDirtyStateChanged;
        }

        /// <summary>
        /// Commits the edit as soon as the cell turns dirty, so a toggled check box reaches the
        /// bound item at once rather than when the cell is left.
        /// </summary>
        private void OnCurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            var grid = tecItems.DataGridView;
            if (grid.IsCurrentCellDirty)
            {
                grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                grid.InvalidateRow(grid.CurrentCellAddress.Y); // необходимо для обновления цвета фона строки
            }
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= tecItems.BindingSource.Count)
                return;
            var item = (AutoBindedCodes)tecItems.BindingSource[e.RowIndex];
            // Selection colours are swapped so that a selected checked row still looks different
            // from an unchecked one.
            if (item.IsChecked)
            {
                e.CellStyle.BackColor = System.Drawing.Color.LightGreen;
                e.CellStyle.ForeColor = System.Drawing.Color.DarkGreen;
                e.CellStyle.SelectionForeColor = System.Drawing.Color.LightGreen;
                e.CellStyle.SelectionBackColor = System.Drawing.Color.DarkGreen;
            }
        }

        public AutoBindResultForm(AutoBinder binder): this()
        {
            _binder = binder;
            tecItems.DataSource = _list;
            _binder.NewCode += OnNewCode;
            _binder.Complete += OnComplete;
            _completeEvent = new ManualResetEvent(false);
        }

        /// <summary>
        /// From another thread this posts itself back with BeginInvoke and returns without waiting,
        /// so the disposal check runs again on the UI thread. Once the form is disposing or
        /// disposed, the operation is dropped.
        /// </summary>
        private void Sync(Action op)
        {
            if (Disposing || IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(new Action<Action>(Sync), op);
            else op();
        }

        private void OnNewCode(int percent, AutoBindedCodes obj)
        {
            Sync(() =>
            {
                tsslStatus.Text = String.Format("Выполняется ({0}%)...", percent);

                int index = tecItems.BindingSource.Add(obj);
                tecItems.DataGridView.AutoResizeRow(index); // для того, чтобы в строках грида полный текст отображался

            });
        }

        private void OnComplete()
        {
             Sync(() =>
             {
                  tsslStatus.Text = "Завершено";
            });
            // Runs outside Sync, so the event is set even when the form is already disposed and
            // the status update was dropped.
            _completeEvent.Set();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            tecItems.ContextMenuGrid.Items.Clear(); // пользователю нельзя будет менять видимость колонок
            tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecItems.DataGridView.MultiSelect = true;
            tecItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            
            tsslStatus.Text = "Выполняется...";
            _binder.RunBind();
        }
        
        private void bCancel_Click(object sender, EventArgs e)
        {
            // If the run has not finished, this asks for cancellation and blocks the UI thread
            // until Complete sets the event. The wait cannot stall on OnComplete, because Sync
            // only posts the status update.
            if (_completeEvent.WaitOne(0))
                DialogResult = DialogResult.Cancel;
            else
            {
                _binder.CancelBind();
                _completeEvent.WaitOne();
                DialogResult = DialogResult.Cancel;
            }
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // Unsubscribing first stops later NewCode events from adding rows while the run winds
            // down. Complete stays subscribed, so the wait below can end.
            _binder.NewCode -= OnNewCode;
            if (_completeEvent.WaitOne(0))
                DialogResult = DialogResult.OK;
            else
            {
                _binder.CancelBind();
                _completeEvent.WaitOne();
                DialogResult = DialogResult.OK;
            }
        }

        private void AutoBindResultForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Blocks every close, the title-bar button included, until the run completes. The
            // button handlers wait first, so their close goes through.
            e.Cancel = !_completeEvent.WaitOne(0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tecItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.pBottom = new Panel();
            this.bCancel = new Button();
            this.bOK = new Button();
            this.statusStrip1 = new StatusStrip();
            this.tsslStatus = new ToolStripStatusLabel();
            this.pBottom.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tecItems
            // 
            this.tecItems.DataSource = null;
            this.tecItems.Dock = DockStyle.Fill;
            this.tecItems.Location = new System.Drawing.Point(0, 0);
            this.tecItems.Mnemocode = "EXT_REF_SYSTEM_AUTO_BIND_RESULT";
            this.tecItems.Name = "tecItems";
            this.tecItems.ObjectList = null;
            this.tecItems.SearchingEnabled = true;
            this.tecItems.Size = new System.Drawing.Size(704, 408);
            this.tecItems.TabIndex = 0;
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.bCancel);
            this.pBottom.Controls.Add(this.bOK);
            this.pBottom.Dock = DockStyle.Bottom;
            this.pBottom.Location = new System.Drawing.Point(0, 408);
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new System.Drawing.Size(704, 29);
            this.pBottom.TabIndex = 1;
            // 
            // bCancel
            // 
            this.bCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(617, 3);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 1;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new EventHandler(this.bCancel_Click);
            // 
            // bOK
            // 
            this.bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bOK.DialogResult = DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(536, 3);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 0;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new EventHandler(this.bOK_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] { this.tsslStatus });
            this.statusStrip1.Location = new System.Drawing.Point(0, 437);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(704, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsslStatus
            // 
            this.tsslStatus.Name = "tsslStatus";
            this.tsslStatus.Size = new System.Drawing.Size(118, 17);
            this.tsslStatus.Text = "toolStripStatusLabel1";
            // 
            // AutoBindResultForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(704, 459);
            this.Controls.Add(this.tecItems);
            this.Controls.Add(this.pBottom);
            this.Controls.Add(this.statusStrip1);
            this.Name = "AutoBindResultForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Результаты автоматического сопоставления";
            this.FormClosing += new FormClosingEventHandler(this.AutoBindResultForm_FormClosing);
            this.pBottom.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

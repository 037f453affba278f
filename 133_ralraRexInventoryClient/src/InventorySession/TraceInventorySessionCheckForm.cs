/*
 * Runs a caller-supplied check routine on a background thread while showing its progress in a
 * modal dialog, and lists each INVENTORY_SESSION_CHECK result in a grid with a state icon and a
 * detail text. Checking stores the routine and opens the dialog; when the form is shown, the
 * shared worker thread is aborted with the form as its abort state, which is how the thread learns
 * which form to serve. The worker then calls Start, the routine and Stop, and sleeps until the
 * next abort. The routine reports back through Write, Info and Error, which Run marshals onto the
 * UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using Microsoft.Office.Interop.Excel;
using DataGridView = System.Windows.Forms.DataGridView;

namespace ralraRex.Inventory.Client.InventorySession
{
    public partial class TraceInventorySessionCheckForm : Form, ITraceInventorySessionCheck
    {
        /// <summary>
        /// Keyed by the global check ID so that a repeated Write for the same check adds no second
        /// row.
        /// </summary>
        private readonly Dictionary<Guid, INVENTORY_SESSION_CHECK> _dict;
        /// <summary>
        /// Grid data source; its indexes are used directly as grid row indexes when painting icons
        /// and when showing the result text.
        /// </summary>
        private readonly List<INVENTORY_SESSION_CHECK> _list;
        /// <summary>
        /// Static, so every instance of the form in the process shares one worker thread, created
        /// on first access of CheckThread.
        /// </summary>
        private static Thread _checkThread;
        private ThreadStart _function;
        private System.Guid[] _lotGuids;
        private readonly INVENTORY_SESSION_BL _bl;
        /// <summary>
        /// Last row whose result was shown; -1 means none, so the first real selection always
        /// updates the text.
        /// </summary>
        private int _rowIndex = -1;

        #region Constructor & logic

        public TraceInventorySessionCheckForm()
        {
            InitializeComponent();
            _dict = new Dictionary<Guid, INVENTORY_SESSION_CHECK>();
            _list = new List<INVENTORY_SESSION_CHECK>();
            // Binds the list once; later additions become visible only through grid.RefreshData in
            // Write.
            grid.DataSource = _list;
            _bl = new INVENTORY_SESSION_BL();
        }

        /// <summary>
        /// Blocks in ShowDialog until the form closes, so everything the routine reports must
        /// arrive through the interface methods while the dialog is open.
        /// </summary>
        public void Checking(ThreadStart function)
        {
            grid.Load += delegate
                         {
                             foreach (DataGridViewColumn column in grid.DataGridView.Columns)
                             {
                                 if (column.Name == "DOC_STATE")
                                 {
                                     column.Resizable = DataGridViewTriState.False;
                                 }
                             }
                         };

            grid.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Drawing grid lines in the background color hides them.
            grid.DataGridView.GridColor = grid.DataGridView.BackgroundColor;
            grid.DataGridView.CurrentCellChanged += GridCurrentCellChanged;
            grid.DataGridView.CellPainting += DataGridViewCellPainting;
            grid.DataGridView.BorderStyle = BorderStyle.Fixed3D;
            grid.DataGridView.AllowUserToResizeRows = false;
            grid.DataGridView.RowHeadersVisible = false;

            // Shown aborts the worker with this form as ExceptionState, which wakes it and starts
            // the routine; Closed aborts with no state, so the worker clears its form and goes
            // back to sleep.
            Shown += delegate { CheckThread.Abort(this); };
            Closed += delegate { CheckThread.Abort(); };
            _function = function;
            ShowDialog();
        }

        private void GridCurrentCellChanged(object sender, EventArgs e)
        {
            // Only a real row change updates textResult, so moving between cells of one row does
            // not reset the text box.
            var rowIndex = grid.DataGridView.CurrentCell != null ? grid.DataGridView.CurrentCell.RowIndex : -1;
            if (rowIndex == _rowIndex)
            {
                return;
            }
            _rowIndex = rowIndex;
            if (_rowIndex >= 0 && _rowIndex < _list.Count)
            {
                textResult.Text = _list[_rowIndex].Result;
            }
        }

        private void DataGridViewCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (sender == null || e.Value == null || e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            var dataGridView = sender as DataGridView;
            if (dataGridView == null)
            {
                return;
            }

            // Every cell that has a value is painted here, and the default painting is suppressed.
            e.Handled = true;

            var cell = dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
            using (Brush backgroundBrush = new SolidBrush(
                cell.Selected ? dataGridView.DefaultCellStyle.SelectionBackColor : dataGridView.DefaultCellStyle.BackColor))
            {
                e.Graphics.FillRectangle(backgroundBrush, e.CellBounds);

                if (dataGridView.Columns[e.ColumnIndex].Name == "DOC_STATE")
                {
                    var image = GetImage(_list[e.RowIndex]);
                    if (image != null)
                    {
                        // Centers a 16x16 icon; for a cell at Left 100 and 40 wide, x = 100 + (40
                        // - 16) / 2 = 112.
                        e.Graphics.DrawImage(image,
                                             e.CellBounds.Left + ((e.CellBounds.Right - e.CellBounds.Left - 16)/2),
                                             e.CellBounds.Top + ((e.CellBounds.Bottom - e.CellBounds.Top - 16)/2), 16, 16);
                    }
                }
                else
                {
                    using (Brush foreBrush = new SolidBrush(
                        cell.Selected ? dataGridView.DefaultCellStyle.SelectionForeColor : dataGridView.DefaultCellStyle.ForeColor))
                    {
                        var bounds = (RectangleF) e.CellBounds;
                        // Shrinks the text rectangle by 4 pixels at top and bottom, keeping the
                        // text off the cell edges.
                        bounds.Inflate(0.0f, -4.0f);
                        e.Graphics.DrawString(e.Value.ToString(), dataGridView.Font, foreBrush, bounds);
                    }
                }
            }
            e.Graphics.Flush();
        }

        /// <summary>
        /// State None with mode Warning gives Exclamation, None with Error gives Error, Success
        /// gives GreenCircle, and every other combination gives YellowCircle.
        /// </summary>
        private Image GetImage(INVENTORY_SESSION_CHECK check)
        {
            if ((check.CheckState == InventorySessionCheckState.None) && (check.CheckMode == InventorySessionCheckMode.Warning))
            {
                return images.Images["Exclamation"];
            }
            if ((check.CheckState == InventorySessionCheckState.None) && (check.CheckMode == InventorySessionCheckMode.Error))
            {
                return images.Images["Error"];
            }
            return check.CheckState != InventorySessionCheckState.Success ? images.Images["YellowCircle"] : images.Images["GreenCircle"];
        }

        /// <summary>
        /// Steps the progress bar right by its own width per tick and wraps it to 0 once it would
        /// pass panel1; with widths 30 and 578 it goes 540, 570, then 0.
        /// </summary>
        private void TimerTick(object sender, EventArgs e)
        {
            int areaLeft = panel2.Left + panel2.Width;
            panel2.Left = areaLeft <= panel1.Width ? areaLeft : 0;
        }

        private void Start()
        {
            Run(delegate
                {
                    Height = 300;
                    panel2.Location = new System.Drawing.Point(0, 0);
                    panel1.Height = 22;
                    timer.Start();
                });
        }

        /// <summary>
        /// Collapsing the progress panel and making the form taller leaves the extra height to
        /// panelText, which fills the rest of the form and enlarges the result box.
        /// </summary>
        private void Stop()
        {
            Run(delegate
                {
                    Height = 450;
                    panelProgress.Height = 0;
                    timer.Stop();
                });
        }

        public void Error(Exception exception)
        {
            Run(delegate
                {
                    Logger.Exception(exception);
                });
        }

        public void Info(string message)
        {
            Run(delegate
                {
                    Logger.ShowInfo(message);
                });
        }

        /// <summary>
        /// The lot GUIDs of the last call replace earlier ones and are the ones the Excel report
        /// queries. A check whose ID is already known keeps its stored object, and only the refresh
        /// runs.
        /// </summary>
        public void Write(INVENTORY_SESSION_CHECK check, Guid[] lotGuids)
        {
            Run(delegate
            {
                _lotGuids = lotGuids;
                if (!_dict.ContainsKey(check.ID_INVENTORY_SESSION_CHECK_GLOBAL))
                {
                    _dict.Add(check.ID_INVENTORY_SESSION_CHECK_GLOBAL, check);
                    _list.Add(check);
                }
                grid.RefreshData();
                SetButtonReportEnable();
            });
        }

        /// <summary>
        /// Invoke blocks the calling worker until the delegate has run on the UI thread; on the UI
        /// thread the delegate runs directly.
        /// </summary>
        private void Run(ThreadStart function)
        {
            if (InvokeRequired)
            {
                Invoke(function);
                return;
            }
            function.Invoke();
        }

        private static Thread CheckThread
        {
            get
            {
                if (_checkThread == null)
                {
                    // The thread is started with no argument, so its first pass finds no form and
                    // goes straight into the infinite sleep.
                    _checkThread = new Thread(ThreadFunction)
                                   {
                                       IsBackground = true,
                                       Priority = ThreadPriority.Lowest
                                   };
                    _checkThread.Start();
                    // The 300 ms pause normally gives the new thread time to reach that sleep
                    // before the caller aborts it.
                    Thread.Sleep(300);
                }
                return _checkThread;
            }
        }

        /// <summary>
        /// Loops forever, and each abort drives the next pass. ResetAbort cancels the abort so the
        /// loop continues, and ExceptionState becomes the form to serve. Any other exception is
        /// reported to that form, and args is cleared so the next pass only sleeps.
        /// </summary>
        private static void ThreadFunction(object args)
        {
            while (true)
            {
                try
                {
                    var form = args as TraceInventorySessionCheckForm;
                    if ((form != null) && (form._function != null))
                    {
                        form.Start();
                        form._function();
                        form.Stop();
                    }
                    Thread.Sleep(Timeout.Infinite);
                }
                catch (ThreadAbortException threadEx)
                {
                    args = threadEx.ExceptionState;
                    Thread.ResetAbort();
                }
                catch (Exception ex)
                {
                    var form = args as TraceInventorySessionCheckForm;
                    if (form != null)
                    {
                        form.Error(ex);
                    }
                    args = null;
                }
            }
        }

        private void buttonExcelReport_Click(object sender, EventArgs e)
        {
            // Report data is fetched only for the reserve checks whose state is still None;
            // otherwise that sheet gets an empty list.
            var reserveGoodsCheckingItem = _list.Find(item => item.CODE == "GOODS_RESERVE");
            var reserveDocGoodsCheckingItem = _list.Find(item => item.CODE == "GOODS_DOC_RESERVE");

            var reportDataReserve = new List<INVENTORY_SESSION_CHECK_REPORT>();
            var reportDocDataReserve = new List<INVENTORY_SESSION_CHECK_REPORT>();

            if (reserveGoodsCheckingItem != null && reserveGoodsCheckingItem.CheckState == InventorySessionCheckState.None)
            {
                reportDataReserve = _bl.GetInventorySessionCheckReportDataReserve(_lotGuids);
            }
            if (reserveDocGoodsCheckingItem != null && reserveDocGoodsCheckingItem.CheckState == InventorySessionCheckState.None)
            {
                reportDocDataReserve = _bl.GetInventorySessionCheckReportDataDocReserve(_lotGuids);
            }
                        
            Workbook wb = null;
            var fileName = string.Empty;
            try
            {
                using (var saveFileDialog = new SaveFileDialog {Filter = "Excel Files (*.xls, *.xlsx)|*.xls;*.xlsx"})
                {
                    var result = saveFileDialog.ShowDialog();
                    // Cancelling the save dialog returns before Excel is started.
                    if (result != DialogResult.OK) return;

                    fileName = saveFileDialog.FileName;

                    var excelApp = new Microsoft.Office.Interop.Excel.Application();
                    wb = excelApp.Workbooks.Add(System.Reflection.Missing.Value);
                    dynamic workSheetReserve = wb.Sheets[1];
                    workSheetReserve.Name = "Зарезервированный товар";

                    WriteReportsDataToWorkSheet(reportDataReserve, workSheetReserve);

                    workSheetReserve.Columns.AutoFit();

                    // The doc-reserve sheet goes on the second sheet only when reserve data
                    // exists; otherwise the first sheet is reused and renamed.
                    dynamic workSheetDocReserve = reportDataReserve.Count > 0 ? wb.Sheets[2] : wb.Sheets[1];
                    workSheetDocReserve.Name = "Док. зарезервированный товар";

                    WriteReportsDataToWorkSheet(reportDocDataReserve, workSheetDocReserve);

                    workSheetDocReserve.Columns.AutoFit();

                    wb.SaveAs(fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    wb.Close(true);

                    excelApp.Quit();

                    // The COM objects are released after Quit so the Excel process is not kept
                    // alive by references held here.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(workSheetDocReserve);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(wb);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(excelApp);

                    DialogResult msgResult = MessageBox.Show(@"Вы хотите открыть этот файл?", @"", MessageBoxButtons.YesNo);
                    if (msgResult == DialogResult.Yes && !string.IsNullOrWhiteSpace(fileName))
                    {
                        System.Diagnostics.Process.Start(fileName); //открытие выгруженного файла
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.ErrorException("Ошибка при формировании отчета в Excel из окна \"Выполнение проверки\" при открытии \"Сессии инвентаризации\"", exception);
                MessageBox.Show(exception.Message, @"Ошибка", MessageBoxButtons.OK);
            }
            
        }

        private void SetButtonReportEnable()
        {
            // Uses the same two lookups as the report handler, so the button is enabled exactly
            // when at least one report query would run.
            var reserveGoodsCheckingItem = _list.Find(item => item.CODE == "GOODS_RESERVE");
            var reserveDocGoodsCheckingItem = _list.Find(item => item.CODE == "GOODS_DOC_RESERVE");

            // The button is enabled when GOODS_RESERVE has state None or GOODS_DOC_RESERVE has
            // state None. It is re-evaluated on every Write.
            var isSuccess = (reserveGoodsCheckingItem != null && reserveGoodsCheckingItem.CheckState == InventorySessionCheckState.None) ||
                                (reserveDocGoodsCheckingItem != null && reserveDocGoodsCheckingItem.CheckState == InventorySessionCheckState.None);

            buttonExcelReport.Enabled = isSuccess;
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelGrid;
        private System.Windows.Forms.Panel panelProgress;
        private System.Windows.Forms.Panel panelText;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.TextBox textResult;
        private System.Windows.Forms.ImageList images;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl grid;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton buttonExcelReport;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// With a client height of 275, the 250-pixel grid panel and 22-pixel progress panel leave
        /// 3 pixels for panelText, so the result box is almost hidden until Stop enlarges the form.
        /// The image keys set here are the names GetImage looks up.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TraceInventorySessionCheckForm));
            this.panelGrid = new System.Windows.Forms.Panel();
            this.grid = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.buttonExcelReport = new System.Windows.Forms.ToolStripButton();
            this.panelProgress = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelText = new System.Windows.Forms.Panel();
            this.textResult = new System.Windows.Forms.TextBox();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.images = new System.Windows.Forms.ImageList(this.components);
            this.panelGrid.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panelProgress.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelText.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelGrid
            // 
            this.panelGrid.Controls.Add(this.grid);
            this.panelGrid.Controls.Add(this.toolStrip1);
            this.panelGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelGrid.Location = new System.Drawing.Point(0, 0);
            this.panelGrid.Name = "panelGrid";
            this.panelGrid.Padding = new System.Windows.Forms.Padding(7, 10, 7, 10);
            this.panelGrid.Size = new System.Drawing.Size(592, 250);
            this.panelGrid.TabIndex = 0;
            // 
            // grid
            // 
            this.grid.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.grid.DataSource = null;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.DoNotUseCustomRowHeader = false;
            this.grid.Location = new System.Drawing.Point(7, 35);
            this.grid.Mnemocode = "INVENTORY_SESSION_CHECK";
            this.grid.Name = "grid";
            this.grid.ObjectList = null;
            this.grid.SearchingEnabled = true;
            this.grid.Size = new System.Drawing.Size(578, 205);
            this.grid.SupportsSorting = true;
            this.grid.TabIndex = 17;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonExcelReport});
            this.toolStrip1.Location = new System.Drawing.Point(7, 10);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(578, 25);
            this.toolStrip1.TabIndex = 16;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // buttonExcelReport
            // 
            this.buttonExcelReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.buttonExcelReport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonExcelReport.Name = "buttonExcelReport";
            this.buttonExcelReport.Size = new System.Drawing.Size(73, 22);
            this.buttonExcelReport.Text = "Отчет Excel";
            this.buttonExcelReport.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.buttonExcelReport.ToolTipText = "Отчет Excel о проверке резервирования товара";
            this.buttonExcelReport.Click += new System.EventHandler(this.buttonExcelReport_Click);
            // 
            // panelProgress
            // 
            this.panelProgress.Controls.Add(this.panel1);
            this.panelProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelProgress.Location = new System.Drawing.Point(0, 250);
            this.panelProgress.Name = "panelProgress";
            this.panelProgress.Padding = new System.Windows.Forms.Padding(7, 0, 7, 10);
            this.panelProgress.Size = new System.Drawing.Size(592, 22);
            this.panelProgress.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(7, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(578, 12);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Navy;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(30, 15);
            this.panel2.TabIndex = 0;
            // 
            // panelText
            // 
            this.panelText.Controls.Add(this.textResult);
            this.panelText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelText.Location = new System.Drawing.Point(0, 272);
            this.panelText.Name = "panelText";
            this.panelText.Padding = new System.Windows.Forms.Padding(7, 0, 7, 10);
            this.panelText.Size = new System.Drawing.Size(592, 3);
            this.panelText.TabIndex = 2;
            // 
            // textResult
            // 
            this.textResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textResult.Location = new System.Drawing.Point(7, 0);
            this.textResult.Multiline = true;
            this.textResult.Name = "textResult";
            this.textResult.ReadOnly = true;
            this.textResult.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textResult.Size = new System.Drawing.Size(578, 0);
            this.textResult.TabIndex = 0;
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.TimerTick);
            // 
            // images
            // 
            this.images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("images.ImageStream")));
            this.images.TransparentColor = System.Drawing.Color.Transparent;
            this.images.Images.SetKeyName(0, "GreenCircle");
            this.images.Images.SetKeyName(1, "YellowCircle");
            this.images.Images.SetKeyName(2, "Error");
            this.images.Images.SetKeyName(3, "Exclamation");
            // 
            // TraceInventorySessionCheckForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 275);
            this.Controls.Add(this.panelText);
            this.Controls.Add(this.panelProgress);
            this.Controls.Add(this.panelGrid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TraceInventorySessionCheckForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Выполнение проверки";
            this.panelGrid.ResumeLayout(false);
            this.panelGrid.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelProgress.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelText.ResumeLayout(false);
            this.panelText.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

/*
 * Dialog that exports pharmacy remains, receipts and shortage lists into one XML file named after
 * the pharmacy code, using the chosen period and stores. Pressing Export first validates the
 * input, then builds an XML request and keeps it in the xml field. It then opens a modal
 * ProgressForm whose Shown event runs ExportTxt. ExportTxt calls GetData once for each ticked
 * section; GetData passes the stored request to a stored procedure, and MoveData copies each
 * returned row into the output document. Field values are read from the registry on load and
 * written back on close.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using ralraRex.Controls;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Controls;

using Logger = ralraRex.Common.Logger;

namespace ralraRex.Export.PharmReferenceExport.Client
{
    /// <summary>
    /// Выгрузка розничных цен.
    /// </summary>
    public class FrmPriceRemainsTxt : ralraRex.Controls.Windows.WindowBase
    {
        #region ProgressForm
        /// <summary>
        /// Modal progress window. It cannot be closed until End is true, so the export finishes
        /// before the dialog returns.
        /// </summary>
        private class ProgressForm : Form
        {
            #region Fields
            public ProgressBar progress;
            /// <summary>
            /// Gate checked in FormClosing; ExportTxt sets it to true just before closing the
            /// window.
            /// </summary>
            public bool End;
            #endregion

            public ProgressForm(EventHandler exportFunction)
            {
                this.FormClosing += new FormClosingEventHandler(this.ProgressForm_FormClosing);
                this.StartPosition = FormStartPosition.CenterScreen;
                // The export function is attached to Shown, so the export runs inside ShowDialog's
                // modal loop only after the window is visible.
                this.Shown += new EventHandler(exportFunction.Invoke);
                this.FormBorderStyle = FormBorderStyle.FixedDialog;
                this.Padding = new Padding(10);
                ShowInTaskbar = false;
                // With no control box, the user has no close button, so ExportTxt's Close call is
                // the normal way out.
                ControlBox = false;
                this.Height = 60;
                this.Width = 300;
                this.progress = new ProgressBar();
                this.progress.Dock = DockStyle.Fill;
                this.progress.Maximum = 100;
                this.Controls.Add(progress);
                this.progress.Parent = this;
            }

            public ProgressBar ProgressBar
            {
                get { return this.progress; }
            }

            public void Text_Enter(object sender, EventArgs e)
            {
                this.progress.Focus();
            }

            private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
            {
                // Cancelling while End is false keeps the window open against any close request
                // made before the export ends.
                e.Cancel = !this.End;
            }

        }
        #endregion
        #region Controls
        /// <summary>
        /// Set in ButtonExport_Click and cleared in ExportTxt's finally block; GetData and MoveData
        /// check it for null before touching the progress bar.
        /// </summary>
        private ProgressForm progressForm;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxPath;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textPath;
        private System.Windows.Forms.GroupBox groupBoxDate;
        private UCPluginMultiSelect stores;
        private ralraRex.Controls.NewControls.ralraRexButton buttonExport;
        private ralraRex.Controls.NewControls.ralraRexButton buttonClose;
        private System.Windows.Forms.Label labelCode;
        private System.Windows.Forms.Label labelPath;
        private System.Windows.Forms.CheckBox checkDefectura;
        private System.Windows.Forms.CheckBox checkInvoice;
        private System.Windows.Forms.CheckBox checkRemains;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textCode;
        private ralraRexNumericBox textPeriod;
        private System.Windows.Forms.Label labelDays;
        private System.Windows.Forms.Label labelPeriod;
        private CheckBox chkExportEmptyCodes;
        #endregion

        /// <summary>
        /// Request built by Xml() and reused for every stored-procedure call in GetData, so Xml()
        /// must run before ExportTxt.
        /// </summary>
        private string xml = "";

        /// <summary>
        /// Конструктор
        /// </summary>
        public FrmPriceRemainsTxt()
        {
            InitializeComponent();
            this.Load += new EventHandler(this.FrmPriceRemainsTxt_Load);
            this.buttonClose.Click += new EventHandler(this.ButtonClose_Click);
            this.buttonExport.Click += new EventHandler(this.ButtonExport_Click);
            this.textPath.ButtonClick += new EventHandler(this.TextPath_ButtonClick);
            this.textPeriod.TextChanged += new EventHandler(this.TextPeriod_TextChanged);
        }

        /// <summary>
        /// При загрузке формы.
        /// </summary>
        private void FrmPriceRemainsTxt_Load(object sender, EventArgs e)
        {
            // Registry keys are prefixed with the form's type name, e.g.
            // "FrmPriceRemainsTxt_Code".
            string key = this.GetType().Name + "_";
            this.textCode.Value = Utils.RegistryLoad(key + "Code");
            this.textPath.Value = Utils.RegistryLoad(key + "Path");
            this.textPeriod.Value = Utils.GetDecimal(Utils.RegistryLoad(key + "Period"));
            // Any stored value other than "0" ticks the box, so only an explicit "0" clears it.
            this.checkRemains.Checked = Utils.RegistryLoad(key + "Remains") == "0" ? false : true;
            this.checkInvoice.Checked = Utils.RegistryLoad(key + "Invoice") == "0" ? false : true;
            this.checkDefectura.Checked = Utils.RegistryLoad(key + "Defectura") == "0" ? false : true;

            string listStores = Utils.RegistryLoad(key + "Stores");
            if (listStores == null || listStores.Trim() == "")
            {
                return;
            }

            // The saved list ends with ';', so the last split entry is empty; it and any entry
            // that fails to parse become 0 and are skipped.
            string[] arrStores = listStores.Split(';');
            foreach (string store in arrStores)
            {
                long temp = 0;
                long.TryParse(store, out temp);
                if (temp != 0)
                {
                    this.stores.AddItem(temp);
                }
            }
        }

        /// <summary>
        /// При закрытии формы.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            string key = this.GetType().Name + "_";
            Utils.RegistrySave(key + "Code", (string)this.textCode.Value);
            Utils.RegistrySave(key + "Path", (string)this.textPath.Value);
            Utils.RegistrySave(key + "Period", Utils.GetString(this.textPeriod.Value));
            Utils.RegistrySave(key + "Remains", this.checkRemains.Checked ? "1" : "0");
            Utils.RegistrySave(key + "Invoice", this.checkInvoice.Checked ? "1" : "0");
            Utils.RegistrySave(key + "Defectura", this.checkDefectura.Checked ? "1" : "0");

            // Store ids are written as "id;id;" with a trailing separator, which
            // FrmPriceRemainsTxt_Load expects to see.
            StringBuilder b = new StringBuilder("");
            foreach (DataRowItem item in this.stores.Items)
            {
                b.Append(item.Id.ToString() + ";");
            }

            Utils.RegistrySave(key + "Stores", b.ToString());
        }

        /// <summary>
        /// Формирование Xml - запроса
        /// </summary>
        public string Xml()
        {
            // Builds the request root <XML> with DATE_FROM, DATE_TO, EXPORT_EMPTY_CODE and one
            // STORE/ID_STORE element per selected store.
            XmlDocument document = new XmlDocument();
            XmlNode root = document.CreateNode(System.Xml.XmlNodeType.Element, "XML", "");

            document.AppendChild(root);

            // The period is subtracted from the current day, so a period of 7 gives a DATE_FROM
            // seven days before DATE_TO, and 0 makes both dates the same. Both dates use the
            // yyyyMMdd format.
            Utils.AddNode(root, "DATE_FROM", DateTime.Now.AddDays(System.Convert.ToDouble(-1 * this.textPeriod.Value)).ToString("yyyyMMdd"));
            Utils.AddNode(root, "DATE_TO", DateTime.Now.ToString("yyyyMMdd"));
            // The checkbox is sent as 1 or 0.
            Utils.AddNode(root, "EXPORT_EMPTY_CODE", (long)((chkExportEmptyCodes.Checked) ? 1 : 0));

            foreach (DataRowItem item in this.stores.Items)
            {
                Utils.AddNode(Utils.AddNode(root, "STORE", ""), "ID_STORE", item.Id);
            }

            // Cached for GetData, and also returned to the caller.
            this.xml = document.InnerXml;

            return document.InnerXml;
        }

        #region Private Function
        /// <summary>
        /// Проверка введенных данных на пользовательском интерфейсе. 
        /// </summary>
        private bool ValidControl()
        {
            // A whitespace-only code counts as missing. On failure the message is shown and focus
            // moves to the faulty field.
            if (this.textCode.Text == null || this.textCode.Text.Trim() == "")
            {
                this.ShowError("Не задан код аптеки !");
                this.textCode.Focus();
                return false;
            }

            if (this.textPath.Value == null || this.textPath.Value.Trim() == "")
            {
                this.ShowError("Не выбран каталог экспорта !");
                this.textPath.Focus();
                return false;
            }

            return true;
        }
        #endregion

        #region Event Function
        /// <summary>
        /// При выборе каталога в котором будуи храниться файлы.
        /// </summary>
        private void TextPath_ButtonClick(object sender, EventArgs e)
        {
            // The chosen folder replaces the path only when the user confirms the dialog.
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.textPath.Value = folderBrowserDialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// При закрытии формы.
        /// </summary>
        private void ButtonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// При экспорте прайс - листа.
        /// </summary>
        private void ButtonExport_Click(object sender, EventArgs e)
        {
            // Invalid input stops the export before any request is built or file is touched.
            if (!this.ValidControl())
            {
                return;
            }
            // Must come before the progress form opens, because the export started from its Shown
            // event reads the cached request.
            this.Xml();
            // The using statement captures the new instance, so that instance is disposed even
            // after ExportTxt sets the field to null.
            using (this.progressForm = new ProgressForm(new System.EventHandler(this.ExportTxt)))
            {
                this.progressForm.ShowDialog();
            }
        }

        /// <summary>
        /// Экспорт прайс - листа.
        /// </summary>
        private void ExportTxt(object sender, EventArgs e)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The file name is "Price_086" followed by the pharmacy code, placed in the chosen
                // folder; ".xml" and ".rar" are added below.
                string postfix = "Price_086" + (string)this.textCode.Value;
                string fileName = Path.Combine((string)this.textPath.Value, postfix);
                // Old output files with the same base name are removed first, so a failed export
                // does not leave a stale file behind.
                if (File.Exists(fileName + ".xml"))
                {
                    File.Delete(fileName + ".xml");
                }

                if (File.Exists(fileName + ".rar"))
                {
                    File.Delete(String.Format("{0}.rar", fileName));
                }

                // Формирование документа.
                XmlDocument document = new XmlDocument();
                // XmlDocument.Save writes using the encoding named in the declaration, so the file
                // is produced as windows-1251.
                XmlDeclaration xmldecl = document.CreateXmlDeclaration("1.0", "windows-1251", null);
                document.AppendChild(xmldecl);

                // The root carries the pharmacy code as an attribute; each ticked section is added
                // beneath it as its own element.
                XmlNode root = document.CreateNode(XmlNodeType.Element, "Документ", "");
                XmlAttribute attribute = document.CreateAttribute("КодАптеки");
                attribute.Value = (string)this.textCode.Value;
                root.Attributes.Append(attribute);

                // Each section runs its own stored procedure with the same request; a section
                // whose query returns null is still added, but empty.
                if (this.checkRemains.Checked)
                {
                    XmlNode nodeRemains = document.CreateNode(XmlNodeType.Element, "ПрайсЛист", "");
                    this.GetData("USP_EXPORT_PRICE_LIST_REMAINS", nodeRemains);
                    root.AppendChild(nodeRemains);
                }

                if (this.checkInvoice.Checked)
                {
                    XmlNode nodeInvoice = document.CreateNode(XmlNodeType.Element, "Приход", "");
                    this.GetData("USP_EXPORT_PRICE_LIST_INVOICE", nodeInvoice);
                    root.AppendChild(nodeInvoice);
                }


                if (this.checkDefectura.Checked)
                {
                    XmlNode nodeDefectura = document.CreateNode(System.Xml.XmlNodeType.Element, "Дефектура", "");
                    this.GetData("USP_EXPORT_PRICE_LIST_DEFECTURA", nodeDefectura);
                    root.AppendChild(nodeDefectura);
                }

                // The root is appended only after all sections are filled, and then the whole
                // document is saved at once.
                document.AppendChild(root);
                document.Save(fileName + ".xml");
            }
            finally
            {
                // Runs even if saving throws: it restores the cursor, releases the FormClosing
                // gate and closes the progress window, which lets ShowDialog return.
                Cursor.Current = oldCursor;
                this.progressForm.End = true;
                this.progressForm.Close();
                this.progressForm = null;
            }
        }

        /// <summary>
        /// Sets the progress bar to the halfway mark, fetches a table for the stored procedure
        /// using the cached request, then hands any non-null result to MoveData.
        /// </summary>
        private void GetData(string storedProc, XmlNode root)
        {
            if (this.progressForm != null)
            {
                this.progressForm.ProgressBar.Value = this.progressForm.ProgressBar.Maximum / 2;
            }

            ralraRex.MetaData.Core.Logger.Info("Синхронизация данных...");
            // Lets the window repaint the progress bar and log line before the blocking data call.
            System.Windows.Forms.Application.DoEvents();
            DataTable source = ExporterBase.GetData4Export(storedProc, xml, null);
            if (source == null)
            {
                return;
            }

            MoveData(source, root);
        }

        /// <summary>
        /// Перенос данных в XML - документ.
        /// </summary>
        /// <param name="source">DataTable с данными о которых формируем XML - документ.</param>
        /// <param name="root">XmlNode узел документа </param>
        private void MoveData(DataTable source, XmlNode root)
        {
            // Keeps the progress window from closing while rows are copied.
            if (this.progressForm != null)
            {
                this.progressForm.End = false;
            }

            try
            {
                // Each row becomes a "Запись" element with one attribute per column, named after
                // the column and holding the value converted to a string.
                int indexRow = 0;
                foreach (DataRow row in source.Rows)
                {
                    XmlNode rowNode = root.OwnerDocument.CreateNode(System.Xml.XmlNodeType.Element, "Запись", "");

                    foreach (DataColumn column in source.Columns)
                    {
                        XmlAttribute attribute = root.OwnerDocument.CreateAttribute(column.ColumnName);
                        attribute.Value = Utils.GetString(row[column]);
                        rowNode.Attributes.Append(attribute);
                    }

                    root.AppendChild(rowNode);
                    indexRow++;
                    // Integer percentage of rows done: for example, after 3 of 8 rows it is 300 /
                    // 8 = 37. The loop only runs when there is at least one row, so the count is
                    // never zero here.
                    int indexProc = (100 * indexRow) / source.Rows.Count;
                    this.progressForm.ProgressBar.Value = indexProc;
                    ralraRex.MetaData.Core.Logger.Info(String.Format("Перенос данных [ {0} ] : ", root.LocalName) + indexRow.ToString() + " из " + source.Rows.Count.ToString());
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    // Pumping messages on each row keeps the progress bar and cursor updating
                    // while the UI thread is busy.
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                // The error is logged and shown, but not rethrown, so rows already appended stay
                // in the node and ExportTxt goes on to save the file.
                Logger.Error(ex.Message, ex);
                Logger.ShowDialog(ex);
            }
            finally
            {
                if (this.progressForm != null)
                {
                    ralraRex.MetaData.Core.Logger.Info("Перенос данных успешно завершен !");
                    long timer = System.DateTime.Now.Ticks;
                    // 30,000,000 ticks at 100 ns each is 3 seconds, during which messages are
                    // still pumped so the final log line and the full bar stay visible.
                    while (System.DateTime.Now.Ticks - timer < 30000000)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
        }

        /// <summary>
        /// Modal error box titled "Ошибка", used by ValidControl.
        /// </summary>
        private void ShowError(String message)
        {
            MessageBox.Show(message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// При выборе экспортируемых наименований
        /// </summary>
        private void Check_CheckedChanged(object sender, EventArgs e)
        {
            // Remains is exclusive with the other two sections, while receipts and shortages may
            // be ticked together. Unchecking a box fires this handler again with Checked false,
            // which matches no branch, so the changes do not cascade.
            if (sender == this.checkRemains && this.checkRemains.Checked)
            {
                this.checkInvoice.Checked = this.checkDefectura.Checked = false;
            }
            else if (sender == this.checkInvoice && this.checkInvoice.Checked)
            {
                this.checkRemains.Checked = false;
            }
            else if (sender == this.checkDefectura && this.checkDefectura.Checked)
            {
                this.checkRemains.Checked = false;
            }
        }

        /// <summary>
        /// При изменении периода
        /// </summary>
        private void TextPeriod_TextChanged(object sender, EventArgs e)
        {
            // A negative period is flipped to its absolute value, so Xml() always counts backwards
            // from today.
            ralraRexNumericBox period = sender as ralraRexNumericBox;
            if (period == null)
            {
                return;
            }

            if (period.Value < 0)
            {
                period.Value = -1 * period.Value;
            }
        }

        #endregion

        #region Windows Form designer

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the custom edit and button controls
            // created with it.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Designer

        /// <summary>
        /// Designer layout: the remains and empty-code boxes start ticked, the code field's browse
        /// button is hidden, and the period accepts only whole positive numbers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBoxPath = new System.Windows.Forms.GroupBox();
            this.textCode = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.labelCode = new System.Windows.Forms.Label();
            this.labelPath = new System.Windows.Forms.Label();
            this.textPath = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.groupBoxDate = new System.Windows.Forms.GroupBox();
            this.labelDays = new System.Windows.Forms.Label();
            this.labelPeriod = new System.Windows.Forms.Label();
            this.textPeriod = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.stores = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.buttonExport = new ralraRex.Controls.NewControls.ralraRexButton(this.components);
            this.buttonClose = new ralraRex.Controls.NewControls.ralraRexButton(this.components);
            this.checkDefectura = new System.Windows.Forms.CheckBox();
            this.checkInvoice = new System.Windows.Forms.CheckBox();
            this.checkRemains = new System.Windows.Forms.CheckBox();
            this.chkExportEmptyCodes = new System.Windows.Forms.CheckBox();
            this.groupBoxPath.SuspendLayout();
            this.groupBoxDate.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxPath
            // 
            this.groupBoxPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxPath.Controls.Add(this.textCode);
            this.groupBoxPath.Controls.Add(this.textPath);
            this.groupBoxPath.Controls.Add(this.labelCode);
            this.groupBoxPath.Controls.Add(this.labelPath);
            this.groupBoxPath.Location = new System.Drawing.Point(10, 5);
            this.groupBoxPath.Name = "groupBoxPath";
            this.groupBoxPath.Size = new System.Drawing.Size(477, 65);
            this.groupBoxPath.TabIndex = 2;
            this.groupBoxPath.TabStop = false;
            // 
            // textCode
            // 
            this.textCode.BackColor = System.Drawing.SystemColors.Window;
            // 
            // textCode.Button
            // 
            this.textCode.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textCode.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.textCode.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.textCode.Button.Location = new System.Drawing.Point(79, 0);
            this.textCode.Button.Name = "internalBtn";
            this.textCode.Button.Size = new System.Drawing.Size(17, 16);
            this.textCode.Button.TabIndex = 0;
            this.textCode.Button.TabStop = false;
            this.textCode.Button.Text = "...";
            this.textCode.Button.UseCompatibleTextRendering = true;
            this.textCode.Button.Visible = false;
            this.textCode.ButtonShortcut = System.Windows.Forms.Keys.Space;
            this.textCode.DataMember = null;
            this.textCode.EnterMoveNextControl = true;
            this.textCode.LastSearchString = "";
            this.textCode.Location = new System.Drawing.Point(17, 30);
            this.textCode.Name = "textCode";
            this.textCode.NumericOnly = false;
            this.textCode.SetFromTemplate = false;
            this.textCode.Size = new System.Drawing.Size(115, 20);
            this.textCode.TabIndex = 0;
            this.textCode.Value = "";
            // 
            // labelCode
            // 
            this.labelCode.AutoSize = true;
            this.labelCode.Location = new System.Drawing.Point(14, 14);
            this.labelCode.Name = "labelCode";
            this.labelCode.Size = new System.Drawing.Size(64, 13);
            this.labelCode.TabIndex = 17;
            this.labelCode.Text = "Код аптеки";
            // 
            // labelPath
            // 
            this.labelPath.AutoSize = true;
            this.labelPath.Location = new System.Drawing.Point(135, 14);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(145, 13);
            this.labelPath.TabIndex = 16;
            this.labelPath.Text = "Каталог сохранения файла";
            // 
            // textPath
            // 
            this.textPath.BackColor = System.Drawing.SystemColors.Window;
            // 
            // textPath.Button
            // 
            this.textPath.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textPath.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.textPath.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.textPath.Button.Location = new System.Drawing.Point(303, 0);
            this.textPath.Button.Name = "internalBtn";
            this.textPath.Button.Size = new System.Drawing.Size(17, 16);
            this.textPath.Button.TabIndex = 0;
            this.textPath.Button.TabStop = false;
            this.textPath.Button.Text = "...";
            this.textPath.Button.UseCompatibleTextRendering = true;
            this.textPath.ButtonShortcut = System.Windows.Forms.Keys.Space;
            this.textPath.DataMember = null;
            this.textPath.EnterMoveNextControl = true;
            this.textPath.LastSearchString = "";
            this.textPath.Location = new System.Drawing.Point(138, 30);
            this.textPath.Name = "textPath";
            this.textPath.NumericOnly = false;
            this.textPath.SetFromTemplate = false;
            this.textPath.Size = new System.Drawing.Size(324, 20);
            this.textPath.TabIndex = 1;
            this.textPath.Value = "";
            // 
            // groupBoxDate
            // 
            this.groupBoxDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxDate.Controls.Add(this.textPeriod);
            this.groupBoxDate.Controls.Add(this.labelDays);
            this.groupBoxDate.Controls.Add(this.labelPeriod);
            this.groupBoxDate.Location = new System.Drawing.Point(10, 75);
            this.groupBoxDate.Name = "groupBoxDate";
            this.groupBoxDate.Size = new System.Drawing.Size(477, 55);
            this.groupBoxDate.TabIndex = 3;
            this.groupBoxDate.TabStop = false;
            this.groupBoxDate.Text = "Период";
            // 
            // labelDays
            // 
            this.labelDays.AutoSize = true;
            this.labelDays.Location = new System.Drawing.Point(196, 24);
            this.labelDays.Name = "labelDays";
            this.labelDays.Size = new System.Drawing.Size(31, 13);
            this.labelDays.TabIndex = 19;
            this.labelDays.Text = "дней";
            // 
            // labelPeriod
            // 
            this.labelPeriod.AutoSize = true;
            this.labelPeriod.Location = new System.Drawing.Point(47, 24);
            this.labelPeriod.Name = "labelPeriod";
            this.labelPeriod.Size = new System.Drawing.Size(77, 13);
            this.labelPeriod.TabIndex = 18;
            this.labelPeriod.Text = "За последние";
            // 
            // textPeriod
            // 
            this.textPeriod.BackColor = System.Drawing.SystemColors.Window;
            this.textPeriod.DecimalPlaces = 0;
            this.textPeriod.DecimalSeparator = ',';
            this.textPeriod.Location = new System.Drawing.Point(130, 21);
            this.textPeriod.MaxLength = 18;
            this.textPeriod.Name = "textPeriod";
            this.textPeriod.Positive = true;
            this.textPeriod.Size = new System.Drawing.Size(62, 20);
            this.textPeriod.TabIndex = 8;
            this.textPeriod.Text = "0";
            this.textPeriod.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textPeriod.ThousandSeparator = ' ';
            this.textPeriod.TypingMode = ralraRex.CommonEx.Controls.TypingMode.IntegerNumbers;
            this.textPeriod.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // stores
            // 
            this.stores.AllowSaveState = false;
            this.stores.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stores.Caption = "Склады";
            this.stores.Location = new System.Drawing.Point(99, 136);
            this.stores.Mnemocode = "STORE";
            this.stores.MultiSelect = true;
            this.stores.Name = "stores";
            this.stores.Pinnable = false;
            this.stores.Size = new System.Drawing.Size(390, 139);
            this.stores.TabIndex = 7;
            // 
            // buttonExport
            // 
            this.buttonExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExport.Location = new System.Drawing.Point(331, 283);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(75, 23);
            this.buttonExport.TabIndex = 0;
            this.buttonExport.Text = "Экспорт";
            this.buttonExport.UseCompatibleTextRendering = true;
            this.buttonExport.UseVisualStyleBackColor = true;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(412, 283);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseCompatibleTextRendering = true;
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // checkDefectura
            // 
            this.checkDefectura.AutoSize = true;
            this.checkDefectura.Location = new System.Drawing.Point(10, 184);
            this.checkDefectura.Name = "checkDefectura";
            this.checkDefectura.Size = new System.Drawing.Size(83, 17);
            this.checkDefectura.TabIndex = 6;
            this.checkDefectura.Text = "Дефектура";
            this.checkDefectura.UseVisualStyleBackColor = true;
            this.checkDefectura.CheckedChanged += new System.EventHandler(this.Check_CheckedChanged);
            // 
            // checkInvoice
            // 
            this.checkInvoice.AutoSize = true;
            this.checkInvoice.Location = new System.Drawing.Point(10, 161);
            this.checkInvoice.Name = "checkInvoice";
            this.checkInvoice.Size = new System.Drawing.Size(63, 17);
            this.checkInvoice.TabIndex = 5;
            this.checkInvoice.Text = "Приход";
            this.checkInvoice.UseVisualStyleBackColor = true;
            this.checkInvoice.CheckedChanged += new System.EventHandler(this.Check_CheckedChanged);
            // 
            // checkRemains
            // 
            this.checkRemains.AutoSize = true;
            this.checkRemains.Checked = true;
            this.checkRemains.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkRemains.Location = new System.Drawing.Point(10, 138);
            this.checkRemains.Name = "checkRemains";
            this.checkRemains.Size = new System.Drawing.Size(68, 17);
            this.checkRemains.TabIndex = 4;
            this.checkRemains.Text = "Остатки";
            this.checkRemains.UseVisualStyleBackColor = true;
            this.checkRemains.CheckedChanged += new System.EventHandler(this.Check_CheckedChanged);
            // 
            // chkExportEmptyCodes
            // 
            this.chkExportEmptyCodes.AutoSize = true;
            this.chkExportEmptyCodes.Checked = true;
            this.chkExportEmptyCodes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkExportEmptyCodes.Location = new System.Drawing.Point(10, 283);
            this.chkExportEmptyCodes.Name = "chkExportEmptyCodes";
            this.chkExportEmptyCodes.Size = new System.Drawing.Size(160, 17);
            this.chkExportEmptyCodes.TabIndex = 8;
            this.chkExportEmptyCodes.Text = "Выгрузка с пустым кодом";
            this.chkExportEmptyCodes.UseVisualStyleBackColor = true;
            // 
            // FrmPriceRemainsTxt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 315);
            this.Controls.Add(this.chkExportEmptyCodes);
            this.Controls.Add(this.checkDefectura);
            this.Controls.Add(this.checkInvoice);
            this.Controls.Add(this.checkRemains);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.stores);
            this.Controls.Add(this.groupBoxDate);
            this.Controls.Add(this.groupBoxPath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 340);
            this.Name = "FrmPriceRemainsTxt";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Выгрузка розничных цен";
            this.groupBoxPath.ResumeLayout(false);
            this.groupBoxPath.PerformLayout();
            this.groupBoxDate.ResumeLayout(false);
            this.groupBoxDate.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

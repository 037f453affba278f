/*
 * Base form for the cashier windows that routes keystrokes and keeps per-form settings. Navigation
 * keys without modifiers are reposted to whichever control was marked focused through
 * SetFocusedControl. Most other keys are also reposted to the search control. Settings are read
 * from an XML file named after the form when the form loads, and WriteFormSettings writes that
 * file back. A static check lists the cheque items whose store this cash register may not sell
 * from.
 */
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCommon;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCommon.Config;
using Keys = System.Windows.Forms.Keys;
using System.Text;
using ralraRex.CommonEx;

namespace ralraRex.ARMCasherNew
{
    public class BaseFocusedForm : FrmHelpForm
    {
        /// <summary>
        /// The control that receives navigation keys; it is set only through SetFocusedControl so
        /// that header highlighting stays in step with it.
        /// </summary>
        protected Control _focusedControl;
        /// <summary>
        /// When set by a derived form, most key presses aimed at other controls are also sent here,
        /// so typing anywhere feeds the search box.
        /// </summary>
        protected Control _searchControl;

        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "PostMessage")]
        public static extern int PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Returns the live dictionary rather than a copy, so callers see the values
        /// GetFormSettings adds.
        /// </summary>
        public Dictionary<string, string> FormSettings { get { return _formSettings; } }
        protected Dictionary<string, string> _formSettings = new Dictionary<string, string>();

        public BaseFocusedForm()
        {
            InitializeComponent();
        }

        protected void SetFocusedControl(Control control)
        {
            // Reset the previous table editor's header colour before switching, so at most one
            // grid shows the highlight.
            if (_focusedControl != null && _focusedControl is ARMTableEditorControl)
            {
                ((ARMTableEditorControl)_focusedControl).DataGridView.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Control;
            }

            _focusedControl = control;
            if(_focusedControl is ARMTableEditorControl)
            {
                ((ARMTableEditorControl)_focusedControl).DataGridView.ColumnHeadersDefaultCellStyle.BackColor = VisualManager.TableHeaderBackColor;
            }
        }

        /// <summary>
        /// Returns true when the message was reposted, which tells ProcessCmdKey the key is
        /// handled. Returns false when nothing is focused or the message already targets that
        /// control, so normal processing goes ahead and a posted message is not posted again.
        /// </summary>
        protected bool PostMessageToFocusedControl(Message msg)
        {
            if (_focusedControl == null) return false;

            Control innerControl = null;
            // A table editor wraps a grid, and the grid's own window handle must get the key for
            // scrolling and row moves to work.
            if (_focusedControl is ARMTableEditorControl)
            {
                innerControl = ((ARMTableEditorControl)_focusedControl).DataGridView;
            }
            else
            {
                innerControl = _focusedControl;
            }

            if (msg.HWnd != innerControl.Handle)
            {
                PostMessage(innerControl.Handle, msg.Msg, msg.WParam, msg.LParam);
                return true;
            }
            return false;
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BaseFocusedForm));
            this.SuspendLayout();
            // 
            // BaseFocusedForm
            // 
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
            this.Name = "BaseFocusedForm";
            this.Load += new System.EventHandler(this.BaseFocusedForm_Load);
            this.ResumeLayout(false);

        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The KeyCode mask strips Ctrl/Shift/Alt, so the F12 test matches whatever modifiers
            // are held; the Control bit is tested separately.
            var currentKey = keyData & Keys.KeyCode;

            if (currentKey == Keys.F12 && (keyData & Keys.Control) != 0 && LicenseChecker.TryModuleLicensed(LicensedModules.CashierSalary))
            {
                ralraRex.ARMCasherNew.Forms.FormCashierSalaryInfo.ShowInfo();
                return true;
            }

            // The switch compares the full key data including modifiers, so only plain
            // PageUp/PageDown/Up/Down are redirected; Shift+Up, for example, falls to the default
            // branch.
            switch (keyData)
            {
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Up:
                case Keys.Down:
                    return PostMessageToFocusedControl(msg);
                default:
                    // Every other key aimed at a window other than the search control moves focus
                    // there and is reposted to it. The key still goes on to base processing, so
                    // shortcuts handled higher up keep working.
                    if (_searchControl != null && msg.HWnd != _searchControl.Handle)
                    {
                        _searchControl.Focus();
                        PostMessage(_searchControl.Handle, msg.Msg, msg.WParam, msg.LParam);
                    }
                    return base.ProcessCmdKey(ref msg, keyData);
            }
        }


        /// <summary>
        /// Settings live in a Config folder beside the executable, in a file named after the form's
        /// Name, for example Config\FormSale.xml. The folder is created if missing, but a missing
        /// file is not an error and leaves the dictionary unchanged.
        /// </summary>
        public void GetFormSettings()
        {
            var programPath = Application.ExecutablePath;
            var directoryPath = Path.GetDirectoryName(programPath);

            var configFolder = Path.Combine(directoryPath, "Config");
            if (!Directory.Exists(configFolder))
            {
                Directory.CreateDirectory(configFolder);
            }

            var fileName = Path.Combine(configFolder, this.Name + ".xml");
            if (File.Exists(fileName))
            {
                try
                {
                    using (var streamReader = new StreamReader(fileName))
                    {
                        var xmlDoc = new XmlDocument();
                        xmlDoc.Load(streamReader);

                        var rootXmlNode = xmlDoc.SelectSingleNode("/XML");
                        foreach (XmlNode node in rootXmlNode.ChildNodes)
                        {
                            // Keys already in the dictionary are kept, so values set before
                            // loading win, and a repeated element in the file keeps its first
                            // value.
                            if (!_formSettings.ContainsKey(node.Name))
                            {
                                _formSettings.Add(node.Name, node.InnerText);
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    ralraRex.ARMCommon.Log.ARMLogger.ErrorException("Ошибка при работе с файлом " + fileName, exception);
                    ralraRex.ARMCommon.Log.ARMLogger.Error(exception.Message);
                    ralraRex.ARMCommon.Log.ARMLogger.Error(exception.ToString());
                }
            }
        }

        private void BaseFocusedForm_Load(object sender, EventArgs e)
        {
            // Skipped in the designer, where the executable path is the IDE's and touching the
            // file system would be wrong.
            if (!Utils.IsDesignMode(this))
            {
                GetFormSettings();
            }
        }

        /// <summary>
        /// Writes to the same path GetFormSettings reads and replaces the whole file, so any key
        /// left out of the dictionary is lost from disk. Errors are logged, not thrown.
        /// </summary>
        protected void WriteFormSettings(Dictionary<string, string> formSettings)
        {
            var programPath = Application.ExecutablePath;
            var directoryPath = Path.GetDirectoryName(programPath);

            var configFolder = Path.Combine(directoryPath, "Config");
            if (!Directory.Exists(configFolder))
            {
                Directory.CreateDirectory(configFolder);
            }

            var fileName = Path.Combine(configFolder, this.Name + ".xml");
            try
            {
                var xmlDoc = new XmlDocument();
                var rootXmlNode = xmlDoc.AddNode("XML");
                foreach (string key in formSettings.Keys)
                {
                    rootXmlNode.AddNode(key, formSettings[key]);
                }
                using (var streamWriter = new StreamWriter(fileName, false))
                {
                    xmlDoc.Save(streamWriter);
                }
            }
            catch (Exception exception)
            {
                ralraRex.ARMCommon.Log.ARMLogger.ErrorException("Ошибка при работе с файлом " + fileName, exception);
                ralraRex.ARMCommon.Log.ARMLogger.Error(exception.Message);
                ralraRex.ARMCommon.Log.ARMLogger.Error(exception.ToString());
            }
        }
        
        /// <summary>
        /// Returns false only when asked to show a message, at least one item is from a disallowed
        /// store, and the deferred-cheque exception does not apply. With isNeedShowMsg false it
        /// always returns true after running the query.
        /// </summary>
        internal static bool ValidateChequeItemsIsItFromStoreForThisArm(CHEQUE cheque, bool isNeedShowMsg)
        {
            var cashRegisterIdLocal = AppConfigManager.IdCashRegister;

            var commandText =
            @"
            SELECT [ID_STORE],[ONLY_VIEW]
            FROM [dbo].[CASH_REGISTER_2_STORE] 
            WHERE ID_CASH_REGISTER = @ID_CASH_REGISTER";

            var dictStoreIdOnlyView = new Dictionary<long, bool>();
            // The store list is read from the local client database when offline and from the
            // server otherwise.
            using (var conn = new System.Data.SqlClient.SqlConnection(ralraRex.ARMUtils.DBUtils.IsOffline ? MultiServerBL.ClientConnectionString : MultiServerBL.ServerConnectionString))
            {
                using (var cmd = new System.Data.SqlClient.SqlCommand(commandText, conn))
                {
                    cmd.Parameters.AddWithValue("@ID_CASH_REGISTER", cashRegisterIdLocal);
                    conn.Open();
                    using (var reader = cmd.ExecuteReader())
                    {
                        var idxId = reader.GetOrdinal("ID_STORE");
                        var idxOnlyView = reader.GetOrdinal("ONLY_VIEW");
                        while (reader.Read())
                        {
                            // Maps each store linked to this register to its ONLY_VIEW flag; Add
                            // throws if the query returns the same store twice.
                            dictStoreIdOnlyView.Add(reader.GetInt64(idxId), reader.GetBoolean(idxOnlyView));
                        }
                    }
                }
            }

            var sb = new StringBuilder();
            var separator = Environment.NewLine;
            for (var i = 0; i < cheque.CHEQUE_ITEMS.Count; i++)
            {
                var chequeItem = cheque.CHEQUE_ITEMS[i];
                // An item is flagged when it has goods and its store is either not linked to this
                // register at all or linked as view-only. Items with ID_GOODS 0 are never flagged.
                if (chequeItem.ID_GOODS != 0 &&
                    (!dictStoreIdOnlyView.ContainsKey(chequeItem.ID_STORE) || dictStoreIdOnlyView[chequeItem.ID_STORE]))
                {
                    // Positions are 1-based. With items 1 and 3 flagged the list reads newline "1
                    // - A" newline "3 - C".
                    sb.Append(separator)
                      .Append(i + 1)
                      .Append(" - ")
                      .Append(chequeItem.GOODS_NAME);
                }
            }
            // A deferred cheque is let through only when the configuration allows sale from
            // view-only stores on deposited cheques.
            if (isNeedShowMsg && sb.Length > 0 && (
                cheque.DOCUMENT_STATE_ENUM != DocumentState.Deferred ||
                !AppConfigurator.SaleOnDepositedChequeFromStoreViewOnly))
            {
                // Inserting the heading before the separator that opens the list gives a blank
                // line: heading, empty line, the listed items, then the closing line.
                sb.Insert(0, separator)
                  .Insert(0, "Переместите товары")
                  .Append(separator)
                  .Append("на другой склад.");
                MessageBox.Show(sb.ToString(), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }
    }
}

/*
 * Dialog for adding, copying or editing one RULE_ACCOUNT record. InitForm loads or creates the
 * record and copies it into the controls through Object2Control. It must run before ShowDialog,
 * because every handler uses the rule_account field that it sets. OK validates the required
 * fields, copies the controls back with Control2Object, saves through the shared RULE_ACCOUNT_BL
 * and closes with DialogResult.OK. Debit and credit accounts are shown by name and turned back
 * into ids by a name lookup on save.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Controls.Windows;
using ralraRex.Export1c.BusinessObjects;
using ralraRex.Export1c.Server;

namespace ralraRex.Export1c.Client
{
    public class RuleAccountForm : WindowBase
    {
        /// <summary>
        /// One business-logic instance serves both loading in InitForm and saving in
        /// ButtonOk_Click.
        /// </summary>
        private RULE_ACCOUNT_BL rule_account_bl = new RULE_ACCOUNT_BL();
        /// <summary>
        /// Record being edited. It is null until InitForm runs, and after that it is read by
        /// Object2Control and filled by Control2Object.
        /// </summary>
        private RULE_ACCOUNT rule_account;

        #region control
        private System.ComponentModel.IContainer components;
        private ralraRex.Controls.NewControls.ralraRexButton buttonOk;
        private ralraRex.Controls.NewControls.ralraRexButton buttonCancel;
        private System.Windows.Forms.GroupBox groupName;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textDescription;
        private System.Windows.Forms.Label labelDescription;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textName;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.GroupBox groupAccount;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textCredit;
        private System.Windows.Forms.Label labelCredit;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textDebet;
        private System.Windows.Forms.Label labelDebet;
        private System.Windows.Forms.GroupBox groupContent;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textFormula;
        private System.Windows.Forms.Label labelFormula;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textContent;
        private System.Windows.Forms.Label labelContent;
        private System.Windows.Forms.CheckBox checkNegative;
        private CheckBox checkInclude;
        #endregion

        public RuleAccountForm()
        {
            InitializeComponent();
            this.Shown += new EventHandler(RuleAccountForm_Shown);
            buttonOk.Click += new EventHandler(ButtonOk_Click);
            buttonCancel.Click += new EventHandler(ButtonCancel_Click);
            // Both account fields share one handler, which uses the sender to know which field to
            // fill.
            textDebet.ButtonClick += new EventHandler(TextAccount_ButtonClick);
            textCredit.ButtonClick += new EventHandler(TextAccount_ButtonClick);
            textFormula.ButtonClick += new EventHandler(TextFormula_ButtonClick);
        }

        /// <summary>
        /// EDIT and COPY load the record by itemId. Any other mode, including ADD, creates an empty
        /// record and ignores itemId.
        /// </summary>
        public void InitForm(long itemId, EEditMode editMode)
        {
            switch (editMode)
            {
                case EEditMode.EDIT:
                    rule_account = rule_account_bl.Load(itemId);
                    break;
                case EEditMode.COPY:
                    rule_account = rule_account_bl.Load(itemId);
                    // The copy gets a new global Guid, so it does not carry the global id of the
                    // source record.
                    rule_account.ID_RULE_ACCOUNT_GLOBAL = Guid.NewGuid();
                    break;
                default:
                    rule_account = new RULE_ACCOUNT();
                    break;
            }

            // If Load finds no record for the id, an exception naming the id is thrown before any
            // control is filled.
            if (rule_account == null)
            {
                throw new Exception(string.Format("Не найден объект {0} для редактирования", itemId));
            }
            Object2Control();
        }

        #region event
        private void RuleAccountForm_Shown(object sender, EventArgs e)
        {
            textName.Focus();
        }

        /// <summary>
        /// Opens the formula editor with the current text. Its Formula result then replaces the
        /// field text, however the editor was closed.
        /// </summary>
        private void TextFormula_ButtonClick(object sender, EventArgs e)
        {
            FormulaForm _frm = new FormulaForm(textFormula.Text, "REPORT_GOODS","");
            _frm.ShowDialog();
            textFormula.Text = _frm.Formula;
        }

        /// <summary>
        /// Shows the account list in single-select mode. If a row was chosen, its NAME column goes
        /// into whichever field raised the event. Any other sender is ignored.
        /// </summary>
        private void TextAccount_ButtonClick(object sender, EventArgs e)
        {
            ralraRex.Controls.NewControls.ralraRexButtonEdit _txt = sender as ralraRex.Controls.NewControls.ralraRexButtonEdit;
            if (_txt == null)
                return;

            using (PluginFormView form = AppManager.GetPluginView("ACCOUNT"))
            {
                form.Grid(0).SetParameterValue("@WHERE", "");

                if (form == null)
                    return;
                form.SelectMode = ESelectMode.SINGLE;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ShowDialog();

                if (form.SelectResult)
                {
                    _txt.Text = Utils.GetString(form.Grid(0).SelectedRow()["NAME"]);
                }
            }
        }
        #endregion 

        /// <summary>
        /// Account ids of 0 or less count as unset and leave the field as it is. Otherwise the
        /// account is loaded so that its name can be shown.
        /// </summary>
        private void Object2Control()
        {
            textName.Text = rule_account.NAME;
            textContent.Text = rule_account.CONTENT;
            textFormula.Text = rule_account.FORMULA;
            textDescription.Text = rule_account.DESCRIPTION;
            checkNegative.Checked = rule_account.NEGATIVE;
            checkInclude.Checked = rule_account.INCLUDE;
            ACCOUNT_BL _account_bl = new ACCOUNT_BL();
            if (rule_account.ID_ACCOUNT_DEBET > 0)
            {
                textDebet.Text = _account_bl.Load(rule_account.ID_ACCOUNT_DEBET).NAME;
            }

            if (rule_account.ID_ACCOUNT_CREDIT > 0)
            {
                textCredit.Text = _account_bl.Load(rule_account.ID_ACCOUNT_CREDIT).NAME;
            }
        }

        /// <summary>
        /// Texts are trimmed before they are stored. Account names become ids through GetIdByName.
        /// An empty account field leaves the existing id on the record unchanged.
        /// </summary>
        private void Control2Object()
        {
            rule_account.NAME = textName.Text.Trim();
            rule_account.CONTENT = textContent.Text.Trim();
            rule_account.FORMULA = textFormula.Text.Trim();
            rule_account.DESCRIPTION = textDescription.Text.Trim();
            rule_account.NEGATIVE = checkNegative.Checked;
            rule_account.INCLUDE = checkInclude.Checked;

            ACCOUNT_BL _account_bl = new ACCOUNT_BL();
            if (textDebet.Text != null && textDebet.Text.Trim() != "")
            {
                rule_account.ID_ACCOUNT_DEBET = _account_bl.GetIdByName(textDebet.Text.Trim());
            }

            if (textCredit.Text != null && textCredit.Text.Trim() != "")
            {
                rule_account.ID_ACCOUNT_CREDIT = _account_bl.GetIdByName(textCredit.Text.Trim());
            }
        }

        /// <summary>
        /// Checks name, content, debit and credit in that order. It stops at the first field that
        /// is empty or only whitespace, shows the error and focuses that field. Description and
        /// formula may be left empty.
        /// </summary>
        private bool ValidControl()
        {
            if (textName.Text == null || textName.Text.Trim() == "")
            {
                Raiserror("Не заполнено поле \"Наименование\" !");
                textName.Focus();
                return false;
            }

            if (textContent.Text == null || textContent.Text.Trim() == "")
            {
                Raiserror("Не заполнено поле \"Содержание\" !");
                textContent.Focus();
                return false;
            }

            if (textDebet.Text == null || textDebet.Text.Trim() == "")
            {
                Raiserror("Не заполнено поле \"Счет-дебет\" !");
                textDebet.Focus();
                return false;
            }

            if (textCredit.Text == null || textCredit.Text.Trim() == "")
            {
                Raiserror("Не заполнено поле \"Счет-кредит\" !");
                textCredit.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Saves only after validation passes. Any exception from conversion or Save is shown in a
        /// message box, and the dialog stays open with its input kept.
        /// </summary>
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (ValidControl())
                {
                    Control2Object();
                    rule_account_bl.Save(rule_account);
                    
                    // The OK result is what tells RuleAccountAdd to refresh its grid.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception exc)
            {
                Raiserror(exc.Message);
            }
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Modal error box used both for validation messages and for caught exceptions.
        /// </summary>
        private void Raiserror(string message)
        {
            MessageBox.Show(message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the controls created with it, so it is disposed only on an explicit
            // dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonOk = new ralraRex.Controls.NewControls.ralraRexButton(this.components);
            this.buttonCancel = new ralraRex.Controls.NewControls.ralraRexButton(this.components);
            this.groupName = new System.Windows.Forms.GroupBox();
            this.labelName = new System.Windows.Forms.Label();
            this.textName = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.labelDescription = new System.Windows.Forms.Label();
            this.textDescription = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.groupAccount = new System.Windows.Forms.GroupBox();
            this.textCredit = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.labelCredit = new System.Windows.Forms.Label();
            this.textDebet = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.labelDebet = new System.Windows.Forms.Label();
            this.groupContent = new System.Windows.Forms.GroupBox();
            this.textFormula = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.labelFormula = new System.Windows.Forms.Label();
            this.textContent = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.labelContent = new System.Windows.Forms.Label();
            this.checkNegative = new System.Windows.Forms.CheckBox();
            this.checkInclude = new System.Windows.Forms.CheckBox();
            this.groupName.SuspendLayout();
            this.groupAccount.SuspendLayout();
            this.groupContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(326, 340);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 21;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseCompatibleTextRendering = true;
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(407, 340);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 22;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseCompatibleTextRendering = true;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // groupName
            // 
            this.groupName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupName.Controls.Add(this.textDescription);
            this.groupName.Controls.Add(this.labelDescription);
            this.groupName.Controls.Add(this.textName);
            this.groupName.Controls.Add(this.labelName);
            this.groupName.Location = new System.Drawing.Point(12, 4);
            this.groupName.Name = "groupName";
            this.groupName.Size = new System.Drawing.Size(470, 90);
            this.groupName.TabIndex = 23;
            this.groupName.TabStop = false;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(10, 20);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(92, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Наименование : ";
            // 
            // textName
            // 
            this.textName.BackColor = System.Drawing.SystemColors.Window;
            this.textName.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textName.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.textName.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.textName.Button.Location = new System.Drawing.Point(79, 0);
            this.textName.Button.Name = "internalBtn";
            this.textName.Button.Size = new System.Drawing.Size(17, 16);
            this.textName.Button.TabIndex = 0;
            this.textName.Button.TabStop = false;
            this.textName.Button.Text = "...";
            this.textName.Button.UseCompatibleTextRendering = true;
            this.textName.Button.Visible = false;
            this.textName.ButtonShortcut = System.Windows.Forms.Keys.Space;
            this.textName.DataMember = null;
            this.textName.EnterMoveNextControl = true;
            this.textName.LastSearchString = "";
            this.textName.Location = new System.Drawing.Point(110, 20);
            this.textName.Name = "textName";
            this.textName.NumericOnly = false;
            this.textName.SetFromTemplate = false;
            this.textName.Size = new System.Drawing.Size(344, 20);
            this.textName.TabIndex = 17;
            this.textName.Value = "";
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(10, 55);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(66, 13);
            this.labelDescription.TabIndex = 18;
            this.labelDescription.Text = "Описание : ";
            // 
            // textDescription
            // 
            this.textDescription.BackColor = System.Drawing.SystemColors.Window;
            this.textDescription.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textDescription.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.textDescription.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.textDescription.Button.Location = new System.Drawing.Point(79, 0);
            this.textDescription.Button.Name = "internalBtn";
            this.textDescription.Button.Size = new System.Drawing.Size(17, 16);
            this.textDescription.Button.TabIndex = 0;
            this.textDescription.Button.TabStop = false;
            this.textDescription.Button.Text = "...";
            this.textDescription.Button.UseCompatibleTextRendering = true;
            this.textDescription.Button.Visible = false;
            this.textDescription.ButtonShortcut = System.Windows.Forms.Keys.Space;
            this.textDescription.DataMember = null;
            this.textDescription.EnterMoveNextControl = true;
            this.textDescription.LastSearchString = "";
            this.textDescription.Location = new System.Drawing.Point(110, 55);
            this.textDescription.Name = "textDescription";
            this.textDescription.NumericOnly = false;
            this.textDescription.SetFromTemplate = false;
            this.textDescription.Size = new System.Drawing.Size(344, 20);
            this.textDescription.TabIndex = 19;
            this.textDescription.Value = "";
            // 
            // groupAccount
            // 
            this.groupAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupAccount.Controls.Add(this.textCredit);
            this.groupAccount.Controls.Add(this.labelCredit);
            this.groupAccount.Controls.Add(this.textDebet);
            this.groupAccount.Controls.Add(this.labelDebet);
            this.groupAccount.Location = new System.Drawing.Point(12, 186);
            this.groupAccount.Name = "groupAccount";
            this.groupAccount.Size = new System.Drawing.Size(470, 90);
            this.groupAccount.TabIndex = 24;
            this.groupAccount.TabStop = false;
            this.groupAccount.Text = "Счета";
            // 
            // textCredit
            // 
            this.textCredit.BackColor = System.Drawing.SystemColors.Window;
            this.textCredit.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textCredit.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.textCredit.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.textCredit.Button.Location = new System.Drawing.Point(323, 0);
            this.textCredit.Button.Name = "internalBtn";
            this.textCredit.Button.Size = new System.Drawing.Size(17, 16);
            this.textCredit.Button.TabIndex = 0;
            this.textCredit.Button.TabStop = false;
            this.textCredit.Button.Text = "...";
            this.textCredit.Button.UseCompatibleTextRendering = true;
            this.textCredit.ButtonShortcut = System.Windows.Forms.Keys.Space;
            this.textCredit.DataMember = null;
            this.textCredit.EnterMoveNextControl = true;
            this.textCredit.LastSearchString = "";
            this.textCredit.Location = new System.Drawing.Point(110, 55);
            this.textCredit.Name = "textCredit";
            this.textCredit.NumericOnly = false;
            this.textCredit.ReadOnly = true;
            this.textCredit.SetFromTemplate = false;
            this.textCredit.Size = new System.Drawing.Size(344, 20);
            this.textCredit.TabIndex = 19;
            this.textCredit.Value = "";
            // 
            // labelCredit
            // 
            this.labelCredit.AutoSize = true;
            this.labelCredit.Location = new System.Drawing.Point(10, 55);
            this.labelCredit.Name = "labelCredit";
            this.labelCredit.Size = new System.Drawing.Size(77, 13);
            this.labelCredit.TabIndex = 18;
            this.labelCredit.Text = "Счет-кредит : ";
            // 
            // textDebet
            // 
            this.textDebet.BackColor = System.Drawing.SystemColors.Window;
            this.textDebet.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textDebet.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.textDebet.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.textDebet.Button.Location = new System.Drawing.Point(323, 0);
            this.textDebet.Button.Name = "internalBtn";
            this.textDebet.Button.Size = new System.Drawing.Size(17, 16);
            this.textDebet.Button.TabIndex = 0;
            this.textDebet.Button.TabStop = false;
            this.textDebet.Button.Text = "...";
            this.textDebet.Button.UseCompatibleTextRendering = true;
            this.textDebet.ButtonShortcut = System.Windows.Forms.Keys.Space;
            this.textDebet.DataMember = null;
            this.textDebet.EnterMoveNextControl = true;
            this.textDebet.LastSearchString = "";
            this.textDebet.Location = new System.Drawing.Point(110, 20);
            this.textDebet.Name = "textDebet";
            this.textDebet.NumericOnly = false;
            this.textDebet.ReadOnly = true;
            this.textDebet.SetFromTemplate = false;
            this.textDebet.Size = new System.Drawing.Size(344, 20);
            this.textDebet.TabIndex = 17;
            this.textDebet.Value = "";
            // 
            // labelDebet
            // 
            this.labelDebet.AutoSize = true;
            this.labelDebet.Location = new System.Drawing.Point(10, 20);
            this.labelDebet.Name = "labelDebet";
            this.labelDebet.Size = new System.Drawing.Size(71, 13);
            this.labelDebet.TabIndex = 0;
            this.labelDebet.Text = "Счет-дебет : ";
            // 
            // groupContent
            // 
            this.groupContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupContent.Controls.Add(this.textFormula);
            this.groupContent.Controls.Add(this.labelFormula);
            this.groupContent.Controls.Add(this.textContent);
            this.groupContent.Controls.Add(this.labelContent);
            this.groupContent.Location = new System.Drawing.Point(12, 95);
            this.groupContent.Name = "groupContent";
            this.groupContent.Size = new System.Drawing.Size(470, 90);
            this.groupContent.TabIndex = 25;
            this.groupContent.TabStop = false;
            // 
            // textFormula
            // 
            this.textFormula.BackColor = System.Drawing.SystemColors.Window;
            this.textFormula.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textFormula.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.textFormula.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.textFormula.Button.Location = new System.Drawing.Point(323, 0);
            this.textFormula.Button.Name = "internalBtn";
            this.textFormula.Button.Size = new System.Drawing.Size(17, 16);
            this.textFormula.Button.TabIndex = 0;
            this.textFormula.Button.TabStop = false;
            this.textFormula.Button.Text = "...";
            this.textFormula.Button.UseCompatibleTextRendering = true;
            this.textFormula.ButtonShortcut = System.Windows.Forms.Keys.Space;
            this.textFormula.DataMember = null;
            this.textFormula.EnterMoveNextControl = true;
            this.textFormula.LastSearchString = "";
            this.textFormula.Location = new System.Drawing.Point(110, 55);
            this.textFormula.Name = "textFormula";
            this.textFormula.NumericOnly = false;
            this.textFormula.ReadOnly = true;
            this.textFormula.SetFromTemplate = false;
            this.textFormula.Size = new System.Drawing.Size(344, 20);
            this.textFormula.TabIndex = 19;
            this.textFormula.Value = "";
            // 
            // labelFormula
            // 
            this.labelFormula.AutoSize = true;
            this.labelFormula.Location = new System.Drawing.Point(10, 55);
            this.labelFormula.Name = "labelFormula";
            this.labelFormula.Size = new System.Drawing.Size(64, 13);
            this.labelFormula.TabIndex = 18;
            this.labelFormula.Text = "Формула : ";
            // 
            // textContent
            // 
            this.textContent.BackColor = System.Drawing.SystemColors.Window;
            this.textContent.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textContent.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.textContent.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.textContent.Button.Location = new System.Drawing.Point(323, 0);
            this.textContent.Button.Name = "internalBtn";
            this.textContent.Button.Size = new System.Drawing.Size(17, 16);
            this.textContent.Button.TabIndex = 0;
            this.textContent.Button.TabStop = false;
            this.textContent.Button.Text = "...";
            this.textContent.Button.UseCompatibleTextRendering = true;
            this.textContent.Button.Visible = false;
            this.textContent.ButtonShortcut = System.Windows.Forms.Keys.Space;
            this.textContent.DataMember = null;
            this.textContent.EnterMoveNextControl = true;
            this.textContent.LastSearchString = "";
            this.textContent.Location = new System.Drawing.Point(110, 20);
            this.textContent.Name = "textContent";
            this.textContent.NumericOnly = false;
            this.textContent.SetFromTemplate = false;
            this.textContent.Size = new System.Drawing.Size(344, 20);
            this.textContent.TabIndex = 17;
            this.textContent.Value = "";
            // 
            // labelContent
            // 
            this.labelContent.AutoSize = true;
            this.labelContent.Location = new System.Drawing.Point(10, 20);
            this.labelContent.Name = "labelContent";
            this.labelContent.Size = new System.Drawing.Size(79, 13);
            this.labelContent.TabIndex = 0;
            this.labelContent.Text = "Содержание : ";
            // 
            // checkNegative
            // 
            this.checkNegative.AutoSize = true;
            this.checkNegative.Location = new System.Drawing.Point(12, 308);
            this.checkNegative.Name = "checkNegative";
            this.checkNegative.Size = new System.Drawing.Size(160, 17);
            this.checkNegative.TabIndex = 26;
            this.checkNegative.Text = "Признак отрицательности";
            this.checkNegative.UseVisualStyleBackColor = true;
            // 
            // checkInclude
            // 
            this.checkInclude.AutoSize = true;
            this.checkInclude.Checked = true;
            this.checkInclude.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkInclude.Location = new System.Drawing.Point(12, 285);
            this.checkInclude.Name = "checkInclude";
            this.checkInclude.Size = new System.Drawing.Size(256, 17);
            this.checkInclude.TabIndex = 27;
            this.checkInclude.Text = "Включать сумму проводки в сумму операции";
            this.checkInclude.UseVisualStyleBackColor = true;
            // 
            // RuleAccountForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 375);
            this.Controls.Add(this.checkInclude);
            this.Controls.Add(this.checkNegative);
            this.Controls.Add(this.groupContent);
            this.Controls.Add(this.groupAccount);
            this.Controls.Add(this.groupName);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RuleAccountForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Правило проводки";
            this.groupName.ResumeLayout(false);
            this.groupName.PerformLayout();
            this.groupAccount.ResumeLayout(false);
            this.groupAccount.PerformLayout();
            this.groupContent.ResumeLayout(false);
            this.groupContent.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

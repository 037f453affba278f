/*
 * Edits one economy-operation record and wires it into plugin grids. InitForm loads or creates the
 * object and fills the controls, and the OK button validates, copies the controls back and saves
 * through the business layer. The Add, Copy and Edit actions open the form in the matching mode
 * and refresh the grid only when it returns OK. Delete removes a record by id. TableDataAdd links
 * a picked table-data row to the selected operation by inserting into a link table. InitForm must
 * run before ShowDialog, since every handler reads economy_operation.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Export1c.BusinessObjects;
using ralraRex.Export1c.Server;


namespace ralraRex.Export1c.Client
{
    public class EconomyOperationForm : ralraRex.Controls.Windows.WindowBase
    {
        /// <summary>
        /// Stays null until InitForm assigns it, and the form then edits that one instance in
        /// place.
        /// </summary>
        private ECONOMY_OPERATION economy_operation = null;
        /// <summary>
        /// The same business-layer instance serves the load in InitForm and the save in
        /// ButtonOk_Click.
        /// </summary>
        private ECONOMY_OPERATION_BL economy_operation_bl = new ECONOMY_OPERATION_BL();

        private System.ComponentModel.IContainer components = null;
        private ralraRex.Controls.NewControls.ralraRexButton buttonOk;
        private ralraRex.Controls.NewControls.ralraRexButton buttonCancel;
        private System.Windows.Forms.GroupBox groupName;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textName;
        private System.Windows.Forms.GroupBox groupContent;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textContentName;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textContentExpression;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textContentField;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelContentName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkSubconto;
        private System.Windows.Forms.CheckBox checkData;
        private System.Windows.Forms.Label labelName;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textDescription;
        private System.Windows.Forms.Label labelDescription;

        public EconomyOperationForm()
        {
            InitializeComponent();

            // Focus is set on Shown rather than in the constructor, so the name box has focus once
            // the window is visible.
            this.Shown += new EventHandler(EconomyOperationForm_Shown);

            this.buttonOk.Click += new EventHandler(ButtonOk_Click);
            this.buttonCancel.Click += new EventHandler(ButtonCancel_Click);
            this.textContentField.ButtonClick += new EventHandler(TextContentField_ButtonClick);
            this.textContentExpression.ButtonClick += new EventHandler(TextContentExpression_ButtonClick);
        }

        /// <summary>
        /// Edit and Copy load the record by itemId. New ignores itemId and starts from a fresh
        /// object. If Load returns null, the check below turns it into an exception before any
        /// control is filled.
        /// </summary>
        public void InitForm(long itemId, EEditMode editMode)
        {
            switch (editMode)
            {
                case EEditMode.Edit:
                    economy_operation = economy_operation_bl.Load(itemId);
                    break;
                case EEditMode.Copy:
                    economy_operation = economy_operation_bl.Load(itemId);
                    // The copy keeps every loaded field and only gets a fresh global identifier,
                    // which lets Save treat it as a separate record.
                    economy_operation.ID_ECONOMY_OPERATION_GLOBAL = Guid.NewGuid();
                    break;
                case EEditMode.New:
                default:
                    economy_operation = new ECONOMY_OPERATION();
                    break;
            }

            if (economy_operation == null)
                throw new Exception(String.Format("Не найден объект {0} для редактирования", itemId));

            Object2Control();
        }

        /// <summary>
        /// Opens the goods-report picker in single-select mode. On a confirmed choice, only the
        /// TEXT column is put in the box, and Control2Object later turns that text back into an id.
        /// </summary>
        private void TextContentField_ButtonClick(object sender, EventArgs e)
        {
            using (PluginFormView form = AppManager.GetPluginView("REPORT_GOODS"))
            {
                form.Grid(0).SetParameterValue("@WHERE", "");
                if (form == null)
                    return;

                form.SelectMode = ESelectMode.SingleSelect;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ShowDialog();
                if (form.SelectResult)
                {
                    textContentField.Text = Utils.GetString(form.Grid(0).SelectedRow()["TEXT"]);
                }
            }
        }

        private void TextContentExpression_ButtonClick(object sender, EventArgs e)
        {
            // The expression box is read-only, so this dialog is the only way to change the
            // formula. Its Formula value is written back however the dialog was closed.
            FormulaForm form = new FormulaForm(textContentExpression.Text, "REPORT_GOODS", "");
            form.ShowDialog();

            textContentExpression.Text = form.Formula;
        }

        private void EconomyOperationForm_Shown(object sender, EventArgs e)
        {
            textName.Focus();
        }

        /// <summary>
        /// Fills the controls from economy_operation. Both checkboxes are overwritten here, so the
        /// designer default of a checked checkSubconto never reaches a record.
        /// </summary>
        private void Object2Control()
        {
            textName.Text = economy_operation.NAME;
            textDescription.Text = economy_operation.DESCRIPTION;
            textContentName.Text = economy_operation.CONTENT_NAME;
            // An id of zero or less means no field is set, so the box keeps its empty designer
            // value. Otherwise the report row is loaded only to show its TEXT.
            if (economy_operation.ID_REPORT_GOODS > 0)
            {
                REPORT_GOODS_BL report_goods_bl = new REPORT_GOODS_BL();
                textContentField.Text = report_goods_bl.Load(economy_operation.ID_REPORT_GOODS).TEXT;
            }

            textContentExpression.Text = economy_operation.CONTENT_EXPRESSION;
            checkData.Checked = economy_operation.DATE_DOCUMENT_BASE;
            checkSubconto.Checked = economy_operation.GROUP_SUBCONTO;
        }

        /// <summary>
        /// Copies the trimmed texts and the checkbox states into economy_operation. It runs only
        /// after ValidControl succeeds.
        /// </summary>
        private void Control2Object()
        {
            economy_operation.NAME = textName.Text.Trim();
            economy_operation.DESCRIPTION = textDescription.Text.Trim();
            economy_operation.CONTENT_NAME = textContentName.Text.Trim();

            // When the field box is blank, ID_REPORT_GOODS is not touched and keeps the value it
            // had when loaded.
            if (textContentField.Text != null && textContentField.Text.Trim() != "")
            {
                REPORT_GOODS_BL report_goods_bl = new REPORT_GOODS_BL();
                economy_operation.ID_REPORT_GOODS = report_goods_bl.GetIdByText(textContentField.Text.Trim());
            }

            economy_operation.CONTENT_EXPRESSION = textContentExpression.Text.Trim();
            economy_operation.DATE_DOCUMENT_BASE = checkData.Checked;
            economy_operation.GROUP_SUBCONTO = checkSubconto.Checked;
        }

        /// <summary>
        /// Only the name is required. A blank or whitespace-only name shows an error, moves focus
        /// back to the name box and stops the save.
        /// </summary>
        private bool ValidControl()
        {
            if (textName.Text == null || textName.Text.Trim() == "")
            {
                Raiserror("Не заполнено поле \"Наименование\" !");
                textName.Focus();
                return false;
            }


            return true;
        }

        /// <summary>
        /// Order matters: validate, copy into the object, save, then set DialogResult.OK, which the
        /// grid actions test before refreshing. If Save throws, the message is shown and the form
        /// stays open, with the object already holding the edited values.
        /// </summary>
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (ValidControl())
                {
                    Control2Object();
                    economy_operation_bl.Save(economy_operation);

                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                Raiserror(ex.Message);
            }
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Shows a modal message box with an error icon and a single OK button.
        /// </summary>
        private void Raiserror(string message)
        {
            MessageBox.Show(message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Disposes the components container, which owns the custom buttons and edit boxes built
        /// with it in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonOk = new ralraRex.Controls.NewControls.ralraRexButton(this.components);
            this.buttonCancel = new ralraRex.Controls.NewControls.ralraRexButton(this.components);
            this.groupName = new System.Windows.Forms.GroupBox();
            this.textDescription = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.textName = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.groupContent = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelContentName = new System.Windows.Forms.Label();
            this.textContentExpression = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.textContentField = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.textContentName = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.checkSubconto = new System.Windows.Forms.CheckBox();
            this.checkData = new System.Windows.Forms.CheckBox();
            this.groupName.SuspendLayout();
            this.groupContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(326, 285);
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
            this.buttonCancel.Location = new System.Drawing.Point(407, 285);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 22;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseCompatibleTextRendering = true;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // groupName
            // 
            this.groupName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupName.Controls.Add(this.textDescription);
            this.groupName.Controls.Add(this.labelDescription);
            this.groupName.Controls.Add(this.labelName);
            this.groupName.Controls.Add(this.textName);
            this.groupName.Location = new System.Drawing.Point(12, 8);
            this.groupName.Name = "groupName";
            this.groupName.Size = new System.Drawing.Size(470, 83);
            this.groupName.TabIndex = 23;
            this.groupName.TabStop = false;
            // 
            // textDescription
            // 
            this.textDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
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
            this.textDescription.Location = new System.Drawing.Point(119, 51);
            this.textDescription.Name = "textDescription";
            this.textDescription.NumericOnly = false;
            this.textDescription.SetFromTemplate = false;
            this.textDescription.Size = new System.Drawing.Size(338, 20);
            this.textDescription.TabIndex = 24;
            this.textDescription.Value = "";
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(12, 53);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(66, 13);
            this.labelDescription.TabIndex = 23;
            this.labelDescription.Text = "Описание : ";
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 21);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(92, 13);
            this.labelName.TabIndex = 22;
            this.labelName.Text = "Наименование : ";
            // 
            // textName
            // 
            this.textName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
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
            this.textName.Location = new System.Drawing.Point(119, 19);
            this.textName.Name = "textName";
            this.textName.NumericOnly = false;
            this.textName.SetFromTemplate = false;
            this.textName.Size = new System.Drawing.Size(338, 20);
            this.textName.TabIndex = 17;
            this.textName.Value = "";
            // 
            // groupContent
            // 
            this.groupContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupContent.Controls.Add(this.label2);
            this.groupContent.Controls.Add(this.label1);
            this.groupContent.Controls.Add(this.labelContentName);
            this.groupContent.Controls.Add(this.textContentExpression);
            this.groupContent.Controls.Add(this.textContentField);
            this.groupContent.Controls.Add(this.textContentName);
            this.groupContent.Location = new System.Drawing.Point(12, 93);
            this.groupContent.Name = "groupContent";
            this.groupContent.Size = new System.Drawing.Size(470, 129);
            this.groupContent.TabIndex = 24;
            this.groupContent.TabStop = false;
            this.groupContent.Text = "Способ определения содержания операции";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 93);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 23;
            this.label2.Text = "Формула : ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 57);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 13);
            this.label1.TabIndex = 22;
            this.label1.Text = "Поле содержания : ";
            // 
            // labelContentName
            // 
            this.labelContentName.AutoSize = true;
            this.labelContentName.Location = new System.Drawing.Point(12, 21);
            this.labelContentName.Name = "labelContentName";
            this.labelContentName.Size = new System.Drawing.Size(92, 13);
            this.labelContentName.TabIndex = 21;
            this.labelContentName.Text = "Наименование : ";
            // 
            // textContentExpression
            // 
            this.textContentExpression.BackColor = System.Drawing.SystemColors.Window;
            this.textContentExpression.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textContentExpression.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.textContentExpression.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.textContentExpression.Button.Location = new System.Drawing.Point(315, 0);
            this.textContentExpression.Button.Name = "internalBtn";
            this.textContentExpression.Button.Size = new System.Drawing.Size(17, 16);
            this.textContentExpression.Button.TabIndex = 0;
            this.textContentExpression.Button.TabStop = false;
            this.textContentExpression.Button.Text = "...";
            this.textContentExpression.Button.UseCompatibleTextRendering = true;
            this.textContentExpression.ButtonShortcut = System.Windows.Forms.Keys.Space;
            this.textContentExpression.DataMember = null;
            this.textContentExpression.EnterMoveNextControl = true;
            this.textContentExpression.LastSearchString = "";
            this.textContentExpression.Location = new System.Drawing.Point(119, 91);
            this.textContentExpression.Name = "textContentExpression";
            this.textContentExpression.NumericOnly = false;
            this.textContentExpression.ReadOnly = true;
            this.textContentExpression.SetFromTemplate = false;
            this.textContentExpression.Size = new System.Drawing.Size(336, 20);
            this.textContentExpression.TabIndex = 20;
            this.textContentExpression.Value = "";
            // 
            // textContentField
            // 
            this.textContentField.BackColor = System.Drawing.SystemColors.Window;
            this.textContentField.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textContentField.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.textContentField.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.textContentField.Button.Location = new System.Drawing.Point(315, 0);
            this.textContentField.Button.Name = "internalBtn";
            this.textContentField.Button.Size = new System.Drawing.Size(17, 16);
            this.textContentField.Button.TabIndex = 0;
            this.textContentField.Button.TabStop = false;
            this.textContentField.Button.Text = "...";
            this.textContentField.Button.UseCompatibleTextRendering = true;
            this.textContentField.ButtonShortcut = System.Windows.Forms.Keys.Space;
            this.textContentField.DataMember = null;
            this.textContentField.EnterMoveNextControl = true;
            this.textContentField.LastSearchString = "";
            this.textContentField.Location = new System.Drawing.Point(119, 55);
            this.textContentField.Name = "textContentField";
            this.textContentField.NumericOnly = false;
            this.textContentField.ReadOnly = true;
            this.textContentField.SetFromTemplate = false;
            this.textContentField.Size = new System.Drawing.Size(336, 20);
            this.textContentField.TabIndex = 19;
            this.textContentField.Value = "";
            // 
            // textContentName
            // 
            this.textContentName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textContentName.BackColor = System.Drawing.SystemColors.Window;
            this.textContentName.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textContentName.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.textContentName.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.textContentName.Button.Location = new System.Drawing.Point(79, 0);
            this.textContentName.Button.Name = "internalBtn";
            this.textContentName.Button.Size = new System.Drawing.Size(17, 16);
            this.textContentName.Button.TabIndex = 0;
            this.textContentName.Button.TabStop = false;
            this.textContentName.Button.Text = "...";
            this.textContentName.Button.UseCompatibleTextRendering = true;
            this.textContentName.Button.Visible = false;
            this.textContentName.ButtonShortcut = System.Windows.Forms.Keys.Space;
            this.textContentName.DataMember = null;
            this.textContentName.EnterMoveNextControl = true;
            this.textContentName.LastSearchString = "";
            this.textContentName.Location = new System.Drawing.Point(119, 19);
            this.textContentName.Name = "textContentName";
            this.textContentName.NumericOnly = false;
            this.textContentName.SetFromTemplate = false;
            this.textContentName.Size = new System.Drawing.Size(338, 20);
            this.textContentName.TabIndex = 18;
            this.textContentName.Value = "";
            // 
            // checkSubconto
            // 
            this.checkSubconto.AutoSize = true;
            this.checkSubconto.Checked = true;
            this.checkSubconto.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkSubconto.Location = new System.Drawing.Point(12, 254);
            this.checkSubconto.Name = "checkSubconto";
            this.checkSubconto.Size = new System.Drawing.Size(155, 17);
            this.checkSubconto.TabIndex = 1;
            this.checkSubconto.Text = "Сворачивать по субконто";
            this.checkSubconto.UseVisualStyleBackColor = true;
            // 
            // checkData
            // 
            this.checkData.AutoSize = true;
            this.checkData.Location = new System.Drawing.Point(12, 231);
            this.checkData.Name = "checkData";
            this.checkData.Size = new System.Drawing.Size(238, 17);
            this.checkData.TabIndex = 0;
            this.checkData.Text = "Использовать дату документа-основания";
            this.checkData.UseVisualStyleBackColor = true;
            // 
            // EconomyOperationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 320);
            this.Controls.Add(this.checkSubconto);
            this.Controls.Add(this.checkData);
            this.Controls.Add(this.groupContent);
            this.Controls.Add(this.groupName);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EconomyOperationForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Хозяйственная операция";
            this.groupName.ResumeLayout(false);
            this.groupName.PerformLayout();
            this.groupContent.ResumeLayout(false);
            this.groupContent.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    public class EconomyOperationAdd : IPluginGridAction
    {
		/// <summary>
		/// The row id is read, but New mode does not use it, so the add works without a current
		/// row.
		/// </summary>
		public void Execute(IGridController grid, DataRow row)
        {
            long id = grid.RowId();

            EconomyOperationForm form = new EconomyOperationForm();
            form.InitForm(id, EEditMode.New);
            if (form.ShowDialog() == DialogResult.OK)
            {
                grid.RefreshData();
            }
		}

		/// <summary>
		/// Adding needs no selection, so the action is always available.
		/// </summary>
		public bool IsEnabled(IGridController grid, DataRow row)
        {
            return true;
		}
	}

	public class EconomyOperationCopy : IPluginGridAction
	{
		#region IPluginGridAction Members

		/// <summary>
		/// Copies the record under the grid's current row. The grid is reloaded only when the form
		/// closes with OK.
		/// </summary>
		public void Execute(IGridController grid, DataRow row)
		{
            long id = grid.RowId();

            EconomyOperationForm form = new EconomyOperationForm();
            form.InitForm(id, EEditMode.Copy);
            if (form.ShowDialog() == DialogResult.OK)
            {
                grid.RefreshData();
            }
        }

		/// <summary>
		/// Copy, Edit and Delete need both a grid and a current row, because each reads the id from
		/// it.
		/// </summary>
		public bool IsEnabled(IGridController grid, DataRow row)
		{
            return grid != null && row != null;
		}

		#endregion
	}

	public class EconomyOperationEdit : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController grid, DataRow row)
		{
            long id = grid.RowId();

            EconomyOperationForm form = new EconomyOperationForm();
            form.InitForm(id, EEditMode.Edit);
            if (form.ShowDialog() == DialogResult.OK)
            {
                grid.RefreshData();
            }
		}

		public bool IsEnabled(IGridController grid, DataRow row)
		{
            return grid != null && row != null;
		}

		#endregion
	}

	public class EconomyOperationDelete : IPluginGridAction
	{
		#region IPluginGridAction Members

		/// <summary>
		/// Deletes at once by the current row id, with no confirmation, and then refreshes just
		/// that row in the plugin's first grid.
		/// </summary>
		public void Execute(IGridController grid, DataRow row)
		{
            long id = grid.RowId();

            ECONOMY_OPERATION_BL economy_operation_bl = new ECONOMY_OPERATION_BL();
            economy_operation_bl.Delete(id);

            grid.PluginForm.Grid(0).RefreshRow(id);
        }

		public bool IsEnabled(IGridController grid, DataRow row)
		{
            return grid != null && row != null;
		}

		#endregion
    }

    public class TableDataAdd : IPluginGridAction
    {
        #region IPluginGridAction Members

        /// <summary>
        /// Shows a single-select picker of table-data rows and links the chosen one to the
        /// operation selected in the plugin's main grid.
        /// </summary>
        public void Execute(IGridController grid, DataRow row)
        {
            using (PluginFormView form = AppManager.GetPluginView("TABLE_DATA"))
            {
                // The filter hides table-data rows that already appear in the link table, so
                // through this picker each table-data row can be linked to at most one operation.
                form.Grid(0).SetParameterValue("@WHERE", "ID_TABLE_DATA NOT IN (SELECT ID_TABLE_DATA FROM TABLE_DATA_2_ECONOMY_OPERATION WHERE ID_TABLE_DATA IS NOT NULL)");

                form.StartPosition = FormStartPosition.CenterScreen;
                form.SelectMode = ESelectMode.SingleSelect;
                form.ShowDialog();
                if (form.SelectResult)
                {
                    ralraRex.MetaData.Server.DataService_BL service_bl = new ralraRex.MetaData.Server.DataService_BL();
                    // A separate connection built from the service connection string is opened for
                    // this single insert and closed by the using block.
                    using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(service_bl.ConnectionString))
                    {
                        conn.Open();

                        using (ralraRex.MetaData.Server.SqlCommandEx sce = new ralraRex.MetaData.Server.SqlCommandEx("INSERT INTO TABLE_DATA_2_ECONOMY_OPERATION(ID_TABLE_DATA, ID_ECONOMY_OPERATION) VALUES(@ID_TABLE_DATA, @ID_ECONOMY_OPERATION)", conn))
                        {
                            // The operation id comes from the selected row of the grid named by
                            // the plugin's Mnemocode, which IsEnabled requires to exist.
                            sce.AddParameterIn("@ID_ECONOMY_OPERATION", System.Data.SqlDbType.BigInt, grid.PluginForm.Grid(grid.PluginForm.MetaPlugin.Mnemocode).SelectedRow()["ID_ECONOMY_OPERATION"]);
                            sce.AddParameterIn("@ID_TABLE_DATA", System.Data.SqlDbType.BigInt, form.Grid(0).SelectedRow()["ID_TABLE_DATA"]);
                            // The command timeout is 3600 seconds, one hour, for this insert.
                            sce.SqlCommand.CommandTimeout = 3600;
                            sce.CommandType = CommandType.Text;
                            sce.ExecuteNonQuery();

                            // The refresh runs only after ExecuteNonQuery returns, so a failed
                            // insert skips it.
                            grid.RefreshData();
                        }
                    }
                }
            }
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            // Enabled only while the main grid has a selected operation row, which Execute needs
            // for the operation id.
            return grid.PluginForm.Grid(grid.PluginForm.MetaPlugin.Mnemocode).SelectedRow() != null;
        }

        #endregion
    }
}

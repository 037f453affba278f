/*
 * Edits a contractor group record in a modal dialog. InitForm must run first: it gets the
 * business-layer object, then builds, loads or copies the record according to the edit mode, and
 * fills the name, description and parent picker through Object2Control. OK, from the button or
 * Return, copies the controls back into the record and validates it. If validation passes, it
 * saves the record, keeps the returned id and closes with DialogResult.OK. The parent picker can
 * open a catalog dialog to choose a group or be cleared, and both paths go through
 * InitParentGroup.
 */
using System;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Common;
using EEditMode = ralraRex.Interfaces.EEditMode;



namespace ralraRex.Dictionary.Client
{
public class ContractorGroup2Form : BaseDialogForm
{
    #region Fields
    /// <summary>
    /// Record being edited. InitForm assigns it, Control2Object overwrites its fields on OK, and
    /// its id is replaced by what Save returns.
    /// </summary>
    CONTRACTOR_GROUP editItem;
    /// <summary>
    /// Currently chosen parent. Null means no parent, which InitParentGroup shows as empty text and
    /// ValueId 0.
    /// </summary>
    CONTRACTOR_GROUP parentGroup;
    IGridController gridController;

    private ralraRex.Controls.SmartText txtFullName;
    private System.Windows.Forms.Label lblFullName;
    private System.Windows.Forms.Label lblDescription;
    private ralraRex.Controls.SmartMemo memDescription;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label4;
    private System.ComponentModel.IContainer components;
    private ralraRex.Controls.NewControls.ralraRexSelectEdit selectParent;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;
    private EEditMode editMode;
    private CONTRACTOR_GROUP_BL bl;

    #endregion Fields
    public ContractorGroup2Form()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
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
        this.txtFullName = new ralraRex.Controls.SmartText();
        this.lblFullName = new System.Windows.Forms.Label();
        this.lblDescription = new System.Windows.Forms.Label();
        this.memDescription = new ralraRex.Controls.SmartMemo();
        this.label1 = new System.Windows.Forms.Label();
        this.label4 = new System.Windows.Forms.Label();
        this.selectParent = new ralraRex.Controls.NewControls.ralraRexSelectEdit(this.components);
        this.btnOK = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)(this.txtFullName.Properties)).BeginInit();
        this.SuspendLayout();
        // 
        // txtFullName
        // 
        this.txtFullName.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
        this.txtFullName.DataMember = "NAME";
        this.txtFullName.FIELD = ralraRex.Controls.SmartText.TextFormat.STR;
        this.txtFullName.Location = new System.Drawing.Point(14, 23);
        this.txtFullName.Mask = "";
        this.txtFullName.Name = "txtFullName";
        this.txtFullName.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
        this.txtFullName.Properties.AppearanceDisabled.Options.UseForeColor = true;
        this.txtFullName.ReadOnly = false;
        this.txtFullName.Size = new System.Drawing.Size(327, 20);
        this.txtFullName.TabIndex = 0;
        this.txtFullName.Value = "";
        // 
        // lblFullName
        // 
        this.lblFullName.Location = new System.Drawing.Point(12, 4);
        this.lblFullName.Name = "lblFullName";
        this.lblFullName.Size = new System.Drawing.Size(98, 16);
        this.lblFullName.TabIndex = 34;
        this.lblFullName.Text = "Наименование:";
        // 
        // lblDescription
        // 
        this.lblDescription.Location = new System.Drawing.Point(12, 97);
        this.lblDescription.Name = "lblDescription";
        this.lblDescription.Size = new System.Drawing.Size(80, 16);
        this.lblDescription.TabIndex = 36;
        this.lblDescription.Text = "Примечание:";
        // 
        // memDescription
        // 
        this.memDescription.DataMember = "DESCRIPTION";
        this.memDescription.Location = new System.Drawing.Point(14, 116);
        this.memDescription.Name = "memDescription";
        this.memDescription.ReadOnly = false;
        this.memDescription.Size = new System.Drawing.Size(327, 80);
        this.memDescription.TabIndex = 2;
        this.memDescription.Value = "";
        // 
        // label1
        // 
        this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.label1.ForeColor = System.Drawing.Color.Red;
        this.label1.Location = new System.Drawing.Point(339, 12);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(16, 16);
        this.label1.TabIndex = 38;
        this.label1.Text = "*";
        // 
        // label4
        // 
        this.label4.Location = new System.Drawing.Point(12, 51);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(123, 16);
        this.label4.TabIndex = 40;
        this.label4.Text = "Родительская группа:";
        // 
        // selectParent
        // 
        this.selectParent.BackColor = System.Drawing.SystemColors.Window;
        this.selectParent.CloseButtonShortcut = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
        this.selectParent.DataMember = "ID_CONTRACTOR";
        this.selectParent.DataMemberId = "ID_CONTRACTOR_GROUP";
        this.selectParent.EnterMoveNextControl = true;
        this.selectParent.Location = new System.Drawing.Point(14, 70);
        this.selectParent.Name = "selectParent";
        this.selectParent.NumericOnly = false;
        this.selectParent.SelectButtonShortcut = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control)));
        this.selectParent.Size = new System.Drawing.Size(327, 20);
        this.selectParent.TabIndex = 1;
        this.selectParent.Value = "";
        this.selectParent.ValueId = ((long)(0));
        this.selectParent.SelectButtonClick += new System.EventHandler(this.selectParent_SelectButtonClick);
        this.selectParent.CloseButtonClick += new System.EventHandler(this.selectParent_CloseButtonClick);
        this.selectParent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.selectParent_KeyDown);
        // 
        // btnOK
        // 
        this.btnOK.Location = new System.Drawing.Point(182, 216);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size(74, 23);
        this.btnOK.TabIndex = 3;
        this.btnOK.Text = "OK";
        this.btnOK.UseVisualStyleBackColor = true;
        this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.Location = new System.Drawing.Point(262, 216);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(74, 23);
        this.btnCancel.TabIndex = 4;
        this.btnCancel.Text = "Отменить";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // ContractorGroup2Form
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.ClientSize = new System.Drawing.Size(354, 251);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.selectParent);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.memDescription);
        this.Controls.Add(this.lblDescription);
        this.Controls.Add(this.txtFullName);
        this.Controls.Add(this.lblFullName);
        this.Controls.Add(this.label4);
        this.MinimumSize = new System.Drawing.Size(370, 290);
        this.Name = "ContractorGroup2Form";
        this.ShowIcon = false;
        this.Text = "Группа контрагентов";
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ContractorGroup2Form_KeyDown);
        ((System.ComponentModel.ISupportInitialize)(this.txtFullName.Properties)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion

    #region Public Methods
    /// <summary>
    ///		Методы класса
    /// </summary>
    /// 

    public void InitForm(IGridController gridController, long itemId, EEditMode editMode, long parentId)
    {
        this.gridController = gridController;
        this.editMode = editMode;
        this.bl = (CONTRACTOR_GROUP_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_GROUP_BL));

        // Only these three modes assign editItem, and Object2Control reads it right after.
        if (editMode == EEditMode.INSERT)
        {
            editItem = new CONTRACTOR_GROUP();
            editItem.ID_PARENT_GROUP = parentId;
        }
        else if (editMode == EEditMode.UPDATE)
        {
            editItem = bl.Load(itemId) as CONTRACTOR_GROUP;
        }
        else if (editMode == EEditMode.COPY_RECORD)
        {
            editItem = bl.Load(itemId) as CONTRACTOR_GROUP;
            // Zeroing the id means the copy no longer matches its source in the duplicate check.
            // For example, copying group 15 named "A" without renaming or moving it gives a list
            // row with id 15 and name "A"; since 15 != 0, it is rejected as a duplicate.
            editItem.ID_CONTRACTOR_GROUP = 0L;
        }
        Object2Control();
    }

    /// <summary>
    /// Toggles only the parent picker; the name and description stay editable.
    /// </summary>
    public void SetControlsState(bool isEnabled)
    {
        selectParent.Enabled = isEnabled;
    }
    #endregion

    #region Protected Mathods
    /// <summary>
    ///		Методы класса для работы с объектом
    /// </summary>
    /// 
    protected void Object2Control()
    {
        // The as cast yields null if Load returns anything other than a CONTRACTOR_GROUP.
        // InitParentGroup treats null as no parent.
        parentGroup = bl.Load(editItem.ID_PARENT_GROUP) as CONTRACTOR_GROUP;
        InitParentGroup();

        txtFullName.Value = editItem.NAME;
        memDescription.Value = editItem.DESCRIPTION;
    }

    private void InitParentGroup()
    {
        // The chained assignment puts the same name into both Text and Value.
        selectParent.Value = selectParent.Text = parentGroup != null ? parentGroup.NAME : string.Empty;
        selectParent.ValueId = parentGroup != null ? parentGroup.ID_CONTRACTOR_GROUP : 0L;
    }

    protected void Control2Object()
    {
        // Runs before validation, so NoValidatedControls checks the values just typed; a picker
        // ValueId of 0 means no parent.
        editItem.ID_PARENT_GROUP = selectParent.ValueId;
        editItem.NAME = txtFullName.Value;
        editItem.DESCRIPTION = memDescription.Value;
    }

    private bool NoValidatedControls()
    {
        // The trimmed check rejects whitespace-only names, such as "   ", which are not empty as
        // typed.
        if (string.IsNullOrEmpty(txtFullName.Value)
            || string.IsNullOrEmpty(txtFullName.Value.Trim()))
        {
            MessageBox.Show("Не указано Наименование!");
            txtFullName.Focus();
            return true;
        }

        // When no parent is selected (ValueId 0), the filter keeps only top-level groups. The name is
        // then checked against top-level groups not marked deleted.
        var groups =
            bl.List(string.Format("DATE_DELETED IS NULL {0}",
                                  selectParent.ValueId > 0L
                                      ? string.Format(" AND ID_PARENT_GROUP = {0}", selectParent.ValueId)
                                      : " AND (ID_PARENT_GROUP IS NULL OR ID_PARENT_GROUP = 0)"));

        foreach (CONTRACTOR_GROUP @group in groups)
        {
            // String == is an exact, case-sensitive comparison of untrimmed names, so "A " and "A"
            // do not clash. The id test skips the record itself when updating.
            if (@group.NAME == editItem.NAME
                && @group.ID_CONTRACTOR_GROUP != editItem.ID_CONTRACTOR_GROUP)
            {
                MessageBox.Show("Группа с таким Наименованием уже существует в данном подкаталоге.");
                txtFullName.Focus();
                return true;
            }
        }

        // The permission check applies only when the group is placed at top level, that is, when
        // the parent id is 0.
        if (editItem.ID_PARENT_GROUP == 0L
            && Contractor.Actions.ContractorSystemGroupActionSecurity.Create(gridController,
                                                                             Contractor.Actions.
                                                                                 ContractorSystemGroup.Custom).IsDisabled)
        {
            MessageBox.Show("Вам запрещено добавлять новые группы в группу Общая");
            return true;
        }

        return false;
    }
    #endregion

    #region Properies
    public CONTRACTOR_GROUP EditItem
    {
        get { return this.editItem; }
    }

    /// <summary>
    /// Read from the picker, so the value reflects the last selection or clearing, even after the
    /// dialog closes.
    /// </summary>
    public long ParentGroupId
    {
        get { return this.selectParent.ValueId; }
    }

    public string ParentGroupName
    {
        get { return this.selectParent.Value; }
    }
    #endregion
    #region Common private methods
    /// <summary>
    ///		Методы класса для обработки действий пользователя
    /// </summary>
    /// 
    private void OnOk()
    {
        Control2Object();

        if (NoValidatedControls())
        {
            return;
        }

        // Storing the saved id lets the caller read the final record through EditItem after the
        // dialog closes.
        editItem.ID_CONTRACTOR_GROUP = bl.Save(editItem);

        DialogResult = DialogResult.OK;
        Close();
    }

    private void OnCancel()
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    private void OnSelectParent()
    {
        var frm = new SelectCatalog();
        frm.Text = "Группа контрагентов";
        // The current group's id is passed in along with the grid controller. The table is sorted
        // ascending by its third column, and ToTable copies the rows in that order for the dialog.
        var parentGroups = Contractor.Actions.ContractorSecurity.ContractorGroupTable(gridController, editItem.ID_CONTRACTOR_GROUP);
        var sortColumn = parentGroups.Columns[2].ColumnName;
        parentGroups.DefaultView.Sort = string.Format("{0} ASC", sortColumn);
        parentGroups = parentGroups.DefaultView.ToTable();
        frm.Initialize(parentGroups);
        frm.ShowDialog();

        // Only OK replaces the parent; cancelling the catalog keeps the previous choice.
        if (frm.DialogResult == DialogResult.OK)
        {
            parentGroup =
                bl.Load(frm.CatalogItem.Id) as CONTRACTOR_GROUP;
            InitParentGroup();
        }
    }
    #endregion

    #region Event handlers
    private void btnOK_Click(object sender, EventArgs e)
    {
        OnOk();
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        OnCancel();
    }

    private void ContractorGroup2Form_KeyDown(object sender, KeyEventArgs e)
    {
        switch (e.KeyData)
        {
            // Return takes the same path as the OK button, validation included, so invalid input
            // leaves the dialog open.
            case Keys.Return:
                OnOk();
                break;
            case Keys.Escape:
                OnCancel();
                break;
            default:
                break;
        }
    }

    void selectParent_KeyDown(object sender, KeyEventArgs e)
    {
        var keyData = e.KeyData;

        switch (keyData)
        {
            // KeyData includes modifiers, so this matches only a bare Space; Ctrl+Space is handled
            // as the select-button shortcut.
            case Keys.Space:
                OnSelectParent();
                break;
        }
    }

    private void selectParent_SelectButtonClick(object sender, EventArgs e)
    {
        OnSelectParent();
    }

    private void selectParent_CloseButtonClick(object sender, EventArgs e)
    {
        // Clearing sets ValueId to 0, so on save the group becomes top-level and the top-level
        // permission check applies.
        parentGroup = null;
        InitParentGroup();
    }
    #endregion
}
}

/*
 * Edits one collapse document. InitForm either builds a new document with defaults and table rows
 * taken from bl.LoadDocTypes, or loads an existing one by its guid, and then Object2Control copies
 * it into the controls. Save copies the controls back with Control2Object and passes the object to
 * bl.Save. The grid is bound straight to the document's item list; its context-menu handlers add
 * rows through DocTypeSelectForm, skipping tables already present, or remove the current row.
 * editObject stays null until InitForm runs, so InitForm must come before any other member that
 * uses it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ralraRex.CollapseDb.BusinessObjects;
using ralraRex.CollapseDb.Server;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;

namespace ralraRex.CollapseDb.Client
{
    public class CollapseDbEditForm : BaseForm
    {
        /// <summary>
        /// Single business-logic instance, used for the own-contractor id, the doc-type list, Load
        /// and Save.
        /// </summary>
        private CollapseDb_BL bl = new CollapseDb_BL();

        private COLLAPSE_DB editObject;

        private System.ComponentModel.IContainer components = null;
        private ralraRex.MetaData.Controls.DateControl dtpDate;
        private System.Windows.Forms.Label label2;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecItems;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbNumber;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbCollapseDBType;
        private ralraRex.MetaData.Client.UCMetaPluginSelect pluginContractor;
        private System.Windows.Forms.Label ralraRexLabel2;

        public CollapseDbEditForm(): base()
        {
            InitializeComponent();

            // The navigation buttons are hidden because the form edits a single document.
            bNext.Visible = false;
            bPrev.Visible = false;

 
            // Only NOT_SYNC is offered for new documents, and the designer also hides and disables this combo box.
            List<CollapseDBTypeDescription> collapseDBTypes = new List<CollapseDBTypeDescription>();
            collapseDBTypes.Add(new CollapseDBTypeDescription("NOT_SYNC"));

            // The list stays the combo's DataSource so that Object2Control can cast it back and
            // append types it does not yet hold.
            cbCollapseDBType.DisplayMember = "Description";
            cbCollapseDBType.DataSource = collapseDBTypes;

        }


        /// <summary>
        /// INSERT creates a document with a fresh guid, state "SAVE", today's dates and the own
        /// contractor, and fills it with every type from bl.LoadDocTypes. EDIT loads the document
        /// by rowGuid. Other modes assign nothing before Object2Control runs.
        /// </summary>
        public void InitForm(EEditMode editMode, Guid rowGuid)
        {
            if (editMode == EEditMode.INSERT)
            {
                Text = @"Новый элемент";
                editObject = new COLLAPSE_DB();
                editObject.ID_COLLAPSE_DB_GLOBAL = Guid.NewGuid();
                editObject.STATE = "SAVE";
                editObject.DATE_CREATED = DateTime.Now;
                editObject.COLLAPSE_DATE = DateTime.Now;
                editObject.ID_CONTRACTOR = bl.ContractorSelf;

                // Заполним данные из справочника
                AddCollapseDBItemDocType(bl.LoadDocTypes());
            }
            else if (editMode == EEditMode.EDIT)
            {
                Text = @"Редактирование";
                editObject = bl.Load(rowGuid);
            }

            // Runs in both modes, so the controls always show the object that was just created or
            // loaded.
            Object2Control();

        }

        public void Object2Control()
        {
            tbNumber.Text = editObject.DOC_NUM;
            dtpDate.Value = editObject.COLLAPSE_DATE;
            pluginContractor.SetId(editObject.ID_CONTRACTOR);

            // A loaded type missing from the list, such as "SYNC" when only NOT_SYNC is listed, is
            // appended. DataSource is then set to null and back again so the combo rebinds to the
            // changed list, leaving two entries with SYNC selected. A null type selects nothing.
            // Any other value throws ArgumentOutOfRangeException from the constructor.
            List<CollapseDBTypeDescription> types = (List<CollapseDBTypeDescription>) cbCollapseDBType.DataSource;
            CollapseDBTypeDescription current = types.Find(t => t.Type == editObject.COLLAPSE_TYPE);
            if (current == null && editObject.COLLAPSE_TYPE != null)
            {
                current = new CollapseDBTypeDescription(editObject.COLLAPSE_TYPE);
                types.Add(current);
                cbCollapseDBType.DataSource = null;
                cbCollapseDBType.DisplayMember = "Description";
                cbCollapseDBType.DataSource = types;
            }
            if (current != null)
            {
                cbCollapseDBType.SelectedItem = current;
            }
                      
            // Binds the live item list, so grid edits change editObject directly.
            tecItems.DataSource = editObject.ItemsDocType;
        }


        /// <summary>
        /// canModify affects only the date and type controls; the number box is read-only either
        /// way.
        /// </summary>
        public void SetControlsState(bool canModify)
        {
            tbNumber.ReadOnly = true;
            dtpDate.Enabled = canModify;
            cbCollapseDBType.Enabled = canModify;
        }

        public void Control2Object()
        {
            editObject.DOC_NUM = tbNumber.Text;
            
            editObject.COLLAPSE_DATE = dtpDate.Value;
            // Only the contractor's global id is taken from the picker; ID_CONTRACTOR keeps the
            // value it had.
            editObject.ID_CONTRACTOR_GLOBAL = pluginContractor.RowItem.Guid;

            String collapse_type = null;
            CollapseDBTypeDescription newType = (CollapseDBTypeDescription) cbCollapseDBType.SelectedItem;
            // With no selection the type becomes null.
            collapse_type = newType != null ? newType.Type : null;
            editObject.COLLAPSE_TYPE = collapse_type;
            
        }

        /// <summary>
        /// Accepts every object.
        /// </summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            return true;
        }

        /// <summary>
        /// Control2Object must run first, or the values still in the controls would not be saved.
        /// Returns true once bl.Save returns; an exception from bl.Save passes to the caller.
        /// </summary>
        protected override bool Save()
        {
            Control2Object();
            bl.Save(editObject);
            return true;
        }

        /// <summary>
        /// Saves without using the result.
        /// </summary>
        protected override void bSave_Click(object sender, EventArgs e)
        {
            Save();
        }

      
        public String DocumentType
        {
            get { return "Свёртка БД"; }
        }
        
        /// <summary>
        /// Cancelling the dialog leaves the items unchanged. Otherwise the new rows go into the
        /// underlying list, and the CurrencyManager refresh makes the grid show them.
        /// </summary>
        void tecItems_ContextMenuAddRow()
        {
            List<COLLAPSE_DB_DOC_TYPE> records = null;
            using (var form = new DocTypeSelectForm())
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                records = form.SelectedDocTypes;
            }

            AddCollapseDBItemDocType(records);

            tecItems.BindingSource.CurrencyManager.Refresh();
        }

        /// <summary>
        /// First keeps the selected types whose ID_TABLE matches no existing item, then builds one
        /// item per kept type, linked to this document by its global id. For example, with items
        /// for tables 5 and 7 and a selection of 5 and 8, only 8 is added. Duplicates inside the
        /// selection are compared only with existing items, so each copy is added.
        /// </summary>
        private void AddCollapseDBItemDocType(List<COLLAPSE_DB_DOC_TYPE> selectedDocTypes)
        {
            List<COLLAPSE_DB_ITEM_DOC_TYPE> itemsList = new List<COLLAPSE_DB_ITEM_DOC_TYPE>();
            // Сперва определим какие таблицы пользователь выбрал, и которых ещё небыло в свёртке 
            bool isExisted = true;
            var needInsertDocTypes = new List<COLLAPSE_DB_DOC_TYPE>();
            foreach (var docType in selectedDocTypes)
            {
                // The flag stays true when no existing item has this ID_TABLE; the first match
                // sets it to false.
                isExisted = true;
                foreach (var item in editObject.ItemsDocType)
                {
                    if (docType.ID_TABLE == item.ID_TABLE)
                    {
                        isExisted = false;
                        break;
                    }
                }
                if (isExisted)
                {
                    needInsertDocTypes.Add(docType);
                }
            }

            COLLAPSE_DB_ITEM_DOC_TYPE collapseDBItemDocType;
            foreach (var docType in needInsertDocTypes)
            {
                collapseDBItemDocType = new COLLAPSE_DB_ITEM_DOC_TYPE();
                collapseDBItemDocType.ID_COLLAPSE_DB_GLOBAL = editObject.ID_COLLAPSE_DB_GLOBAL;
                collapseDBItemDocType.ID_TABLE = docType.ID_TABLE;
                collapseDBItemDocType.NAME = docType.NAME;
                collapseDBItemDocType.DESCRIPTION = docType.DESCRIPTION;
                itemsList.Add(collapseDBItemDocType);
            }
            // New items are appended only after the scan, so they never take part in the ID_TABLE
            // comparison above.
            editObject.ItemsDocType.AddRange(itemsList);
        }

        /// <summary>
        /// Does nothing when the grid has no current row; otherwise it removes that row through the
        /// BindingSource, which removes it from ItemsDocType.
        /// </summary>
        void tecItems_ContextMenuDelRow()
        {
            if (tecItems.BindingSource.CurrencyManager.Current == null)
            {
                return;
            }
            tecItems.BindingSource.Remove(tecItems.BindingSource.CurrencyManager.Current);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It wires bSave and the grid's add and delete context-menu events, and
        /// leaves the type combo and its label hidden and disabled; the date set here is replaced
        /// by Object2Control.
        /// </summary>
        private void InitializeComponent()
        {
            this.dtpDate = new ralraRex.MetaData.Controls.DateControl();
            this.label2 = new System.Windows.Forms.Label();
            this.tecItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.label3 = new System.Windows.Forms.Label();
            this.tbNumber = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbCollapseDBType = new System.Windows.Forms.ComboBox();
            this.pluginContractor = new ralraRex.MetaData.Client.UCMetaPluginSelect();
            this.ralraRexLabel2 = new System.Windows.Forms.Label();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(326, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(401, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(251, 3);
            this.bSave.Click += new System.EventHandler(this.bSave_Click);
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 319);
            this.pBottom.Size = new System.Drawing.Size(479, 29);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(83, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(167, 3);
            // 
            // dtpDate
            // 
            this.dtpDate.BackColor = System.Drawing.SystemColors.Window;
            this.dtpDate.Checked = true;
            this.dtpDate.DefaultDay = 10;
            this.dtpDate.DefaultMonth = 1;
            this.dtpDate.DefaultYear = 2008;
            this.dtpDate.ErrorColor = System.Drawing.Color.Red;
            this.dtpDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpDate.Location = new System.Drawing.Point(142, 43);
            this.dtpDate.Mask = "00/00/0000";
            this.dtpDate.MaxDate = new System.DateTime(((long)(0)));
            this.dtpDate.MinDate = new System.DateTime(((long)(0)));
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpDate.Size = new System.Drawing.Size(121, 20);
            this.dtpDate.TabIndex = 0;
            this.dtpDate.Text = "05072006";
            this.dtpDate.Value = new System.DateTime(2006, 7, 5, 0, 0, 0, 0);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(59, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Дата свёртки:";
            // 
            // tecItems
            // 
            this.tecItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tecItems.DataSource = null;
            this.tecItems.Location = new System.Drawing.Point(3, 99);
            this.tecItems.Mnemocode = "COLLAPSE_DB_ITEM_DOC_TYPE";
            this.tecItems.Name = "tecItems";
            this.tecItems.ObjectList = null;
            this.tecItems.SearchingEnabled = true;
            this.tecItems.Size = new System.Drawing.Size(473, 219);
            this.tecItems.TabIndex = 6;
            this.tecItems.ContextMenuAddRow += this.tecItems_ContextMenuAddRow;
            this.tecItems.ContextMenuDelRow += this.tecItems_ContextMenuDelRow;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Номер:";
            // 
            // tbNumber
            // 
            this.tbNumber.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbNumber.Location = new System.Drawing.Point(60, 12);
            this.tbNumber.Name = "tbNumber";
            this.tbNumber.ReadOnly = true;
            this.tbNumber.Size = new System.Drawing.Size(203, 20);
            this.tbNumber.TabIndex = 8;
            this.tbNumber.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(327, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Вид свёртки:";
            this.label1.Visible = false;
            // 
            // cbCollapseDBType
            // 
            this.cbCollapseDBType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCollapseDBType.Enabled = false;
            this.cbCollapseDBType.FormattingEnabled = true;
            this.cbCollapseDBType.Location = new System.Drawing.Point(403, 12);
            this.cbCollapseDBType.Name = "cbCollapseDBType";
            this.cbCollapseDBType.Size = new System.Drawing.Size(59, 21);
            this.cbCollapseDBType.TabIndex = 1;
            this.cbCollapseDBType.Visible = false;
            // 
            // pluginContractor
            // 
            this.pluginContractor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pluginContractor.ButtonStyle = ralraRex.MetaData.Client.EButtonStyle.Select;
            this.pluginContractor.Location = new System.Drawing.Point(142, 69);
            this.pluginContractor.Mnemocode = "CONTRACTOR";
            this.pluginContractor.Name = "pluginContractor";
            this.pluginContractor.Size = new System.Drawing.Size(323, 21);
            this.pluginContractor.TabIndex = 2;
            // 
            // ralraRexLabel2
            // 
            this.ralraRexLabel2.AutoSize = true;
            this.ralraRexLabel2.Location = new System.Drawing.Point(71, 72);
            this.ralraRexLabel2.Name = "ralraRexLabel2";
            this.ralraRexLabel2.Size = new System.Drawing.Size(68, 13);
            this.ralraRexLabel2.TabIndex = 11;
            this.ralraRexLabel2.Text = "Контрагент:";
            // 
            // CollapseDbEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(479, 348);
            this.Controls.Add(this.pluginContractor);
            this.Controls.Add(this.ralraRexLabel2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbCollapseDBType);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbNumber);
            this.Controls.Add(this.tecItems);
            this.Controls.Add(this.dtpDate);
            this.Controls.Add(this.label2);
            this.Name = "CollapseDbEditForm";
            this.Text = "Свёртка БД";
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.dtpDate, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.tecItems, 0);
            this.Controls.SetChildIndex(this.tbNumber, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.cbCollapseDBType, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.ralraRexLabel2, 0);
            this.Controls.SetChildIndex(this.pluginContractor, 0);
            this.pBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Pairs a collapse-type code with its Russian label. ToString returns the label, so the
        /// combo shows it. Only null, "NOT_SYNC" and "SYNC" are accepted; any other code throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private class CollapseDBTypeDescription
        {
            private readonly String _type;
            private readonly String _description;
            public CollapseDBTypeDescription(String type)
            {
                _type = type;
                switch (type)
                {
                    // A null type gets an empty label, so it shows as a blank entry.
                    case null:
                        _description = String.Empty;
                        break;
                    case "NOT_SYNC":
                        _description = "Не согласованная";
                        break;
                    case "SYNC":
                        _description = "Согласованная";
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("type");
                }
            }
            public override string ToString()
            {
                return _description;
            }
            public String Type
            {
                get { return _type; }
            }
            public String Description
            {
                get { return _description; }
            }
        }
 



    }


}

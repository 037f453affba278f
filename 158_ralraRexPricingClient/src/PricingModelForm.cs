/*
 * Edits one pricing model record in a tabbed dialog. Initialize gets the business-logic object
 * from BLProvider, then creates an empty record or loads an existing one and copies its fields
 * into the controls. Control2Object copies the controls back into _editItem. The OK handler
 * validates with CheckValues, copies the controls into the record and saves it along with the
 * linked-model list. That list lives in _linkedModels, is changed in memory by the add and delete
 * buttons, and is shown in lbLinkedModels. Initialize must run before the form is used, because
 * every handler reads _bl or _editItem.
 */
namespace ralraRex.Pricing.Client
{
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using ralraRex.Common;
    using ralraRex.Common.Params;
    using ralraRex.CommonEx.Controls;
    using ralraRex.Controls;
    using ralraRex.Controls.NewControls;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.TabOrder;
    using ralraRex.Pricing.BusinessObjects;
    using ralraRex.Pricing.Compilation;
    using ralraRex.Pricing.Server;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    public class PricingModelForm : Form
    {
        /// <summary>
        /// Resolved in Initialize and used to load and save the record; it is null until then.
        /// </summary>
        private PRICING_PRICING_MODEL_BL _bl;
        /// <summary>
        /// The record being edited. Initialize creates it in Insert mode and loads it otherwise,
        /// and it sets its ID to 0 in Copy mode. Control2Object overwrites its fields from the
        /// controls.
        /// </summary>
        private PRICING_PRICING_MODEL _editItem;
        private EEditMode _editMode;
        /// <summary>
        /// In-memory list bound as the DataSource of lbLinkedModels. Add and delete change only
        /// this list; it reaches the server only when OK is pressed.
        /// </summary>
        private List<LinkedModelProjection> _linkedModels;
        /// <summary>
        /// Captured right after InitializeComponent so UpdateListBox can restore it. Setting a
        /// ListBox DataSource to null clears its DisplayMember.
        /// </summary>
        private readonly string _displayMember;
        private CheckBox chkAllowRevaluateAboveApMaxAdprice;
        private CheckBox chkAllowRevaluateBelowApMinAdprice;
        private CheckBox chkDenyRevaluateBelowMinAdprice;
        private CheckBox chkIncludeSupplierAdprice;
        private CheckBox chkUseLastPrice;
        private CheckBox chkUseLastPriceRange;
        private CheckBox chkUseLastPriceSupRange;
        private CheckBox chkUseVatSal;
        private IContainer components;
        private ralraRexNumericBox nbLastPriceRangeFrom;
        private ralraRexNumericBox nbLastPriceRangeTo;
        private ralraRexNumericBox nbLastPriceSupRangeFrom;
        private ralraRexNumericBox nbLastPriceSupRangeTo;
        private ralraRexNumericBox nbRevaluationMinAdprice;
        private UCButtonsPanel ucButtonsPanel;
        private ralraRexLabel ralraRexLabel3;
        private MetaPluginDictionarySelectControl ucMetaPluginSelect1;
        private ralraRexLabel ralraRexLabel1;
        private MetaPluginDictionarySelectControl ucMetaPluginSelect2;
        private ralraRexLabel ralraRexLabel2;
        private MetaPluginDictionarySelectControl ucMetaPluginSelect3;
        private ralraRexLabel ralraRexLabel4;
        private MetaPluginDictionarySelectControl ucMetaPluginSelect4;
        private ralraRexLabel ralraRexLabel5;
        private SmartText smartDescr;
        private ralraRexLabel ralraRexLabel6;
        private SmartText smartName;
        private SmartComboBox selectPriceType;
        private ralraRexLabel ralraRexLabel7;
        private SmartDecimal smartDecimal2;
        private ralraRexLabel ralraRexLabel8;
        private SmartDecimal smartDecimal1;
        private ralraRexLabel ralraRexLabel9;
        private SmartDecimal smartDecimal3;
        private ralraRexLabel ralraRexLabel10;
        private SmartDecimal smartDecimal4;
        private ralraRexLabel ralraRexLabel11;
        private CheckBox sckUseAp;
        private Label lFromPercent;
        private Label lToPercent;
        private Label lToPercentPlus;
        private TabControl tabControl1;
        private TabPage tpMain;
        private Panel panel1;
        private Button bTabOrder;
        private TabPage tpRevaluation;
        private TabPage tpCustom;
        private TabPage tpInvoice;
        private MetaPluginDictionarySelectControl ucMetaPluginSelect5;
        private ralraRexLabel ralraRexLabel12;
        private Label lToSupPercent;
        private Label lFromSupPercent;
        private Label lToSupPercentPlus;
        private GroupBox groupBox1;
        private ToolStrip toolStrip1;
        private ToolStripButton btnAdd;
        private ToolStripButton btnDelete;
        private ListBox lbLinkedModels;
        private Panel panel2;
        private RadioButton rbUseMin;
        private RadioButton rbUseMax;
        private Button btnColorPriceSupOutRange;
        private Label label1;
        private CheckBox sckAllowUseZeroAdprice;

        public PricingModelForm()
        {
            this.InitializeComponent();
            this._displayMember = this.lbLinkedModels.DisplayMember;
        }

        /// <summary>
        /// Builds the invoice item form from its type name and calls its InitTabStop method through
        /// reflection, when that method exists, passing the current record. It then opens
        /// TabOrderManager for that form. The manager's Load and Save events read and write
        /// _editItem.TAB_ORDER, which is persisted only when OK saves the record.
        /// </summary>
        private void bTabOrder_Click(object sender, EventArgs e)
        {
            Form form = Utils.CreateInstance("ralraRex.Invoice.Client.InvoiceItemForm") as Form;
            MethodInfo method = form.GetType().GetMethod("InitTabStop");
            // Copies the controls into the record first, so InitTabStop sees the values on screen
            // even before they are saved.
            this.Control2Object();
            if (method != null)
            {
                method.Invoke(form, new object[] { this._editItem });
            }
            TabOrderManager manager = new TabOrderManager(form);
            manager.Load += new TabOrderManagerEventHandler(this.OnTabOrderLoad);
            manager.Save += new TabOrderManagerEventHandler(this.OnTabOrderSave);
            manager.ShowSettings();
        }

        /// <summary>
        /// Returns false, after showing a message, when the price calculation schema is not picked
        /// (Id 0) or the name is empty. Messages are inserted at position 0, so the check made
        /// later appears first. The control that gets focus is the one from the last failing check.
        /// Example: both fields empty gives the name message above the schema message, and focus
        /// goes to smartName.
        /// </summary>
        private bool CheckValues()
        {
            StringBuilder builder = new StringBuilder();
            Control control = null;
            if (this.ucMetaPluginSelect1.Id == 0L)
            {
                builder.Insert(0, "Поле не выбрано: \"Схема расчета цен\"\r\n");
                control = this.ucMetaPluginSelect1;
            }
            if (string.IsNullOrEmpty(this.smartName.Value))
            {
                builder.Insert(0, "Поле не заполнено: \"Наименование\"\r\n");
                control = this.smartName;
            }
            if (builder.Length != 0)
            {
                MessageBox.Show(builder.ToString(), "Ошибка заполнения полей", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                control.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// The minimum-markup input is editable only while the deny box is checked. Its value is
        /// still saved when the input is disabled.
        /// </summary>
        private void chkDenyRevaluateBelowMinAdprice_CheckedChanged(object sender, EventArgs e)
        {
            this.nbRevaluationMinAdprice.Enabled = this.chkDenyRevaluateBelowMinAdprice.Checked;
        }

        /// <summary>
        /// Enables or disables both stability-range checkboxes but does not uncheck them, so their
        /// checked state is still written by Control2Object.
        /// </summary>
        private void chkUseLastPrice_CheckedChanged(object sender, EventArgs e)
        {
            this.chkUseLastPriceRange.Enabled = this.chkUseLastPrice.Checked;
            this.chkUseLastPriceSupRange.Enabled = this.chkUseLastPrice.Checked;
        }

        /// <summary>
        /// Enables the retail stability-range inputs to match the checkbox. If the supplier range
        /// is also checked, this unchecks it. That fires the supplier handler, which disables its
        /// inputs and finds the condition false, so the two handlers do not loop. The two ranges
        /// are kept mutually exclusive.
        /// </summary>
        private void chkUseLastPriceRange_CheckedChanged(object sender, EventArgs e)
        {
            this.lFromPercent.Enabled = this.lToPercentPlus.Enabled = this.lToPercent.Enabled = this.nbLastPriceRangeFrom.Enabled = this.nbLastPriceRangeTo.Enabled = this.chkUseLastPriceRange.Checked;
            if (this.chkUseLastPriceRange.Checked && this.chkUseLastPriceSupRange.Checked)
            {
                this.chkUseLastPriceSupRange.Checked = false;
            }
        }

        /// <summary>
        /// Mirror of the retail-range handler: checking this box unchecks the retail range, so at
        /// most one range stays checked.
        /// </summary>
        private void chkUseLastPriceSupRange_CheckedChanged(object sender, EventArgs e)
        {
            this.lFromSupPercent.Enabled = this.lToSupPercentPlus.Enabled = this.lToSupPercent.Enabled = this.nbLastPriceSupRangeFrom.Enabled = this.nbLastPriceSupRangeTo.Enabled = this.chkUseLastPriceSupRange.Checked;
            if (this.chkUseLastPriceRange.Checked && this.chkUseLastPriceSupRange.Checked)
            {
                this.chkUseLastPriceRange.Checked = false;
            }
        }

        /// <summary>
        /// Copies every control into _editItem. The pairing of numbered controls and fields must
        /// match the reverse copy in Initialize. For example, smartDecimal2 maps to
        /// ADPRICE_PERCENT_DF and ucMetaPluginSelect1 maps to the price calculation schema.
        /// </summary>
        private void Control2Object()
        {
            this._editItem.NAME = this.smartName.Value;
            this._editItem.DESCRIPTION = this.smartDescr.Value;
            // Always true, whatever selectPriceType shows; that combo box is hidden and disabled
            // in the designer.
            this._editItem.PRICE_TYPE = true;
            this._editItem.ADPRICE_PERCENT_DF = this.smartDecimal2.Value;
            this._editItem.ADPRICE_PERCENT_DF_ZHNVLS = this.smartDecimal1.Value;
            this._editItem.MAX_ADPICE_PERCENT_DF = this.smartDecimal3.Value;
            this._editItem.MAX_ADPICE_PERCENT_DF_ZHNVLS = this.smartDecimal4.Value;
            this._editItem.USE_RETAIL_NDS = this.chkUseVatSal.Checked;
            this._editItem.ID_PRICING_ADPRICE_SCALE_TYPE = this.ucMetaPluginSelect3.Id;
            this._editItem.ID_PRICING_ROUND_SCHEMA = this.ucMetaPluginSelect4.Id;
            this._editItem.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE = this.ucMetaPluginSelect2.Id;
            this._editItem.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE = this.ucMetaPluginSelect5.Id;
            this._editItem.ID_PRICING_PRICE_CALC_SCHEMA_TYPE = this.ucMetaPluginSelect1.Id;
            this._editItem.USE_AP = this.sckUseAp.Checked;
            this._editItem.ALLOW_USE_ZERO_ADPRICE = this.sckAllowUseZeroAdprice.Checked;
            this._editItem.EXTREME_ADPRICE_INCLUDE_SUPPLIER_ADPRICE = this.chkIncludeSupplierAdprice.Checked;
            this._editItem.USE_LAST_PRICE = this.chkUseLastPrice.Checked;
            this._editItem.USE_LAST_PRICE_RANGE = this.chkUseLastPriceRange.Checked;
            this._editItem.LAST_PRICE_RANGE_FROM = this.nbLastPriceRangeFrom.Value;
            this._editItem.LAST_PRICE_RANGE_TO = this.nbLastPriceRangeTo.Value;
            this._editItem.USE_LAST_PRICE_SUP_RANGE = this.chkUseLastPriceSupRange.Checked;
            this._editItem.LAST_PRICE_SUP_RANGE_FROM = this.nbLastPriceSupRangeFrom.Value;
            this._editItem.LAST_PRICE_SUP_RANGE_TO = this.nbLastPriceSupRangeTo.Value;
            this._editItem.ALLOW_REVALUATE_BELOW_APMINADPRICE = this.chkAllowRevaluateBelowApMinAdprice.Checked;
            this._editItem.ALLOW_REVALUATE_ABOVE_APMAXADPRICE = this.chkAllowRevaluateAboveApMaxAdprice.Checked;
            this._editItem.DENY_REVALUATE_BELOW_MINADPRICE = this.chkDenyRevaluateBelowMinAdprice.Checked;
            this._editItem.REVALUATION_MINADPRICE = this.nbRevaluationMinAdprice.Value;
            // Any state other than rbUseMin checked is stored as Max.
            this._editItem.PriceSelectRule = this.rbUseMin.Checked ? TypePriceSelectRule.Min : TypePriceSelectRule.Max;
            // The color is stored as a packed ARGB integer, and Initialize reads it back with
            // Color.FromArgb.
            this._editItem.COLOR_PRICE_SUP_OUT_RANGE = this.btnColorPriceSupOutRange.BackColor.ToArgb();
        }

        /// <summary>
        /// Sets up the form for Insert, Copy or another edit mode. Insert starts from a new record,
        /// and the controls keep their designer defaults: ranges at 3, percentages at 0.00,
        /// rbUseMin checked. Other modes load the row by rowId and copy each field into its
        /// control. Binding lbLinkedModels comes last, so both branches bind the list they
        /// prepared.
        /// </summary>
        public void Initialize(long rowId, EEditMode editMode)
        {
            this._editMode = editMode;
            this._bl = (PRICING_PRICING_MODEL_BL) BLProvider.Instance.GetBL(typeof(PRICING_PRICING_MODEL_BL));
            // The price type combo box gets a single item, selected at index 0.
            PairItem item = new PairItem("1", "Розничная цена");
            this.selectPriceType.Items.Add(item);
            this.selectPriceType.SelectedIndex = 0;
            if (editMode == EEditMode.Insert)
            {
                this._editItem = new PRICING_PRICING_MODEL();
                this.Text = this.Text + " (Новая)";
                this._linkedModels = new List<LinkedModelProjection>();
            }
            else
            {
                this._editItem = (PRICING_PRICING_MODEL) this._bl.GetObject(new ParamSet("ID_PRICING_PRICING_MODEL", rowId));
                // The title gets the name suffix only when the stored name is not empty.
                if (this._editItem.NAME != string.Empty)
                {
                    this.Text = this.Text + string.Format(" ({0})", this._editItem.NAME);
                }
                this.smartName.Value = this._editItem.NAME;
                this.smartDescr.Value = this._editItem.DESCRIPTION;
                this.selectPriceType.SelectedIndex = 0;
                this.smartDecimal2.Value = Convert.ToDecimal(this._editItem.ADPRICE_PERCENT_DF);
                this.smartDecimal1.Value = Convert.ToDecimal(this._editItem.ADPRICE_PERCENT_DF_ZHNVLS);
                this.smartDecimal3.Value = Convert.ToDecimal(this._editItem.MAX_ADPICE_PERCENT_DF);
                this.smartDecimal4.Value = Convert.ToDecimal(this._editItem.MAX_ADPICE_PERCENT_DF_ZHNVLS);
                this.chkUseVatSal.Checked = this._editItem.USE_RETAIL_NDS;
                this.ucMetaPluginSelect3.Id = this._editItem.ID_PRICING_ADPRICE_SCALE_TYPE;
                this.ucMetaPluginSelect4.Id = this._editItem.ID_PRICING_ROUND_SCHEMA;
                this.ucMetaPluginSelect2.Id = this._editItem.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE;
                this.ucMetaPluginSelect5.Id = this._editItem.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE;
                this.ucMetaPluginSelect1.Id = this._editItem.ID_PRICING_PRICE_CALC_SCHEMA_TYPE;
                this.sckUseAp.Checked = this._editItem.USE_AP;
                this.sckAllowUseZeroAdprice.Checked = this._editItem.ALLOW_USE_ZERO_ADPRICE;
                this.chkIncludeSupplierAdprice.Checked = this._editItem.EXTREME_ADPRICE_INCLUDE_SUPPLIER_ADPRICE;
                // Setting Checked here fires the CheckedChanged handlers, so dependent inputs are
                // enabled or disabled to match the loaded flags.
                this.chkUseLastPrice.Checked = this._editItem.USE_LAST_PRICE;
                this.chkUseLastPriceRange.Checked = this._editItem.USE_LAST_PRICE_RANGE;
                this.nbLastPriceRangeFrom.Value = this._editItem.LAST_PRICE_RANGE_FROM;
                this.nbLastPriceRangeTo.Value = this._editItem.LAST_PRICE_RANGE_TO;
                // If both range flags were stored as true, this assignment fires the
                // supplier-range handler, which unchecks the retail range. The supplier range
                // wins.
                this.chkUseLastPriceSupRange.Checked = this._editItem.USE_LAST_PRICE_SUP_RANGE;
                this.nbLastPriceSupRangeFrom.Value = this._editItem.LAST_PRICE_SUP_RANGE_FROM;
                this.nbLastPriceSupRangeTo.Value = this._editItem.LAST_PRICE_SUP_RANGE_TO;
                if (this.chkUseLastPriceRange.Checked && this.chkUseLastPriceSupRange.Checked)
                {
                    this.chkUseLastPriceSupRange.Checked = false;
                }
                this.chkAllowRevaluateBelowApMinAdprice.Checked = this._editItem.ALLOW_REVALUATE_BELOW_APMINADPRICE;
                this.chkAllowRevaluateAboveApMaxAdprice.Checked = this._editItem.ALLOW_REVALUATE_ABOVE_APMAXADPRICE;
                // Fires the deny handler, which enables nbRevaluationMinAdprice to match the
                // loaded flag.
                this.chkDenyRevaluateBelowMinAdprice.Checked = this._editItem.DENY_REVALUATE_BELOW_MINADPRICE;
                this.nbRevaluationMinAdprice.Value = this._editItem.REVALUATION_MINADPRICE;
                this.rbUseMin.Checked = this._editItem.PriceSelectRule == TypePriceSelectRule.Min;
                this.rbUseMax.Checked = this._editItem.PriceSelectRule == TypePriceSelectRule.Max;
                // Linked models are loaded with the source record's ID before Copy mode resets
                // that ID, so a copy starts with the same links as its source.
                this._linkedModels = this._bl.LoadLinkedModelProjections(this._editItem.ID_PRICING_PRICING_MODEL);
                if (editMode == EEditMode.Copy)
                {
                    // A zero ID marks the copy as a separate record; only the edited record is
                    // affected, not the loaded projections.
                    this._editItem.ID_PRICING_PRICING_MODEL = 0L;
                }
                this.btnColorPriceSupOutRange.BackColor = Color.FromArgb(this._editItem.COLOR_PRICE_SUP_OUT_RANGE);
            }
            this.lbLinkedModels.DataSource = this._linkedModels;
        }

        /// <summary>
        /// Parses the stored tab-order XML into e.Doc. When TAB_ORDER is null or empty, e.Doc is
        /// left unchanged. Setting XmlResolver to null stops the parser from resolving external
        /// DTDs or entities.
        /// </summary>
        private void OnTabOrderLoad(object sender, TabOrderManagerEventArgs e)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            if (!string.IsNullOrEmpty(this._editItem.TAB_ORDER))
            {
                document.InnerXml = this._editItem.TAB_ORDER;
                e.Doc = document;
            }
        }

        /// <summary>
        /// Keeps the edited layout only in the record; it is saved with the rest of the record on
        /// OK.
        /// </summary>
        private void OnTabOrderSave(object sender, TabOrderManagerEventArgs e)
        {
            this._editItem.TAB_ORDER = e.Doc.InnerXml;
        }

        /// <summary>
        /// When validation fails, the dialog stays open with focus on the failing field. Otherwise
        /// each projection becomes a PRICING_LINKED_MODEL that carries only ID_LINKED_MODEL, so the
        /// owner ID stored in a projection does not affect what is sent.
        /// </summary>
        private void ucButtonsPanel_ButtonOkClick(object sender, EventArgs e)
        {
            if (this.CheckValues())
            {
                this.Control2Object();
                this._bl.SaveModel(this._editItem, Enumerable.ToList<PRICING_LINKED_MODEL>(Enumerable.Select<LinkedModelProjection, PRICING_LINKED_MODEL>(this._linkedModels, delegate (LinkedModelProjection p) {
                    return new PRICING_LINKED_MODEL { ID_LINKED_MODEL = p.IdLinkedModel };
                })));
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        private void ralraRexLabel5_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the pricing model picker in multi-select mode. For each chosen row, it either
        /// appends a projection or renames the existing projection with the same ID. Because of
        /// that, the list holds at most one entry per linked ID, which SingleOrDefault relies on.
        /// Example: the list holds ID 5, and the user picks 5 and 7. Entry 5 is renamed, 7 is
        /// appended, and 7 is selected afterwards.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            using (PluginFormView view = AppManager.GetPluginView("PRICING_PRICING_MODEL"))
            {
                DataRowItem newItem = null;
                view.Show(ESelectMode.Multiple);
                if (view.SelectResult)
                {
                    foreach (DataRow row in view.Grid(0).SelectedRows())
                    {
                        newItem = new DataRowItem(view.Grid(0), row);
                        LinkedModelProjection projection = Enumerable.SingleOrDefault<LinkedModelProjection>(this._linkedModels, item => (item.IdLinkedModel == newItem.Id));
                        if (projection == null)
                        {
                            // New projections take the current record's ID as owner; that ID is 0
                            // for Insert and Copy.
                            this._linkedModels.Add(new LinkedModelProjection(this._editItem.ID_PRICING_PRICING_MODEL, newItem.Id, newItem.Text));
                        }
                        else
                        {
                            projection.Name = newItem.Text;
                        }
                    }
                    this.UpdateListBox();
                    // newItem is non-null only when at least one row was iterated, and it refers
                    // to the last selected row.
                    if (newItem != null)
                    {
                        this.lbLinkedModels.SelectedValue = newItem.Id;
                    }
                }
            }
        }

        /// <summary>
        /// Rebinding through null makes the ListBox reread the List, which raises no change
        /// notifications of its own.
        /// </summary>
        private void UpdateListBox()
        {
            this.lbLinkedModels.DataSource = null;
            this.lbLinkedModels.DataSource = this._linkedModels;
            this.lbLinkedModels.DisplayMember = this._displayMember;
        }

        /// <summary>
        /// Removes the selected projection after a Yes confirmation that names it. btnDelete is
        /// enabled only while an item is selected.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(string.Format("Вы действительно хотите удалить из списка '{0}'?", this.lbLinkedModels.GetItemText(this.lbLinkedModels.SelectedItem)), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this._linkedModels.Remove((LinkedModelProjection)this.lbLinkedModels.SelectedItem);
                this.UpdateListBox();
            }
        }

        private void lbLinkedModels_SelectedValueChanged(object sender, EventArgs e)
        {
            // Runs on every selection change, including after rebinding, so the delete button
            // follows the current selection.
            this.btnDelete.Enabled = this.lbLinkedModels.SelectedItem != null;
        }

        private void btnColorPriceSupOutRange_Click(object sender, EventArgs e)
        {
            // Only OK changes the button color. The color reaches the record when Control2Object
            // runs on save or on opening the tab-order editor.
            ColorDialog dialog = new ColorDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.btnColorPriceSupOutRange.BackColor = dialog.Color;
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns the components created with it, such as the
        /// labels constructed with this.components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control and wires the event handlers. Range, revaluation and
        /// dependent label controls start disabled, which matches their unchecked parent
        /// checkboxes. Changing a default here also changes what a new record is saved with in
        /// Insert mode.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PricingModelForm));
            this.ucButtonsPanel = new UCButtonsPanel();
            this.ralraRexLabel3 = new ralraRexLabel(this.components);
            this.ucMetaPluginSelect1 = new MetaPluginDictionarySelectControl();
            this.ralraRexLabel1 = new ralraRexLabel(this.components);
            this.ucMetaPluginSelect2 = new MetaPluginDictionarySelectControl();
            this.ralraRexLabel2 = new ralraRexLabel(this.components);
            this.ucMetaPluginSelect3 = new MetaPluginDictionarySelectControl();
            this.ralraRexLabel4 = new ralraRexLabel(this.components);
            this.ucMetaPluginSelect4 = new MetaPluginDictionarySelectControl();
            this.ralraRexLabel5 = new ralraRexLabel(this.components);
            this.smartDescr = new SmartText();
            this.ralraRexLabel6 = new ralraRexLabel(this.components);
            this.smartName = new SmartText();
            this.selectPriceType = new SmartComboBox();
            this.ralraRexLabel7 = new ralraRexLabel(this.components);
            this.smartDecimal2 = new SmartDecimal();
            this.ralraRexLabel8 = new ralraRexLabel(this.components);
            this.smartDecimal1 = new SmartDecimal();
            this.ralraRexLabel9 = new ralraRexLabel(this.components);
            this.smartDecimal3 = new SmartDecimal();
            this.ralraRexLabel10 = new ralraRexLabel(this.components);
            this.smartDecimal4 = new SmartDecimal();
            this.ralraRexLabel11 = new ralraRexLabel(this.components);
            this.chkIncludeSupplierAdprice = new CheckBox();
            this.chkUseLastPrice = new CheckBox();
            this.sckUseAp = new CheckBox();
            this.chkUseLastPriceRange = new CheckBox();
            this.lFromPercent = new Label();
            this.lToPercent = new Label();
            this.lToPercentPlus = new Label();
            this.nbLastPriceRangeFrom = new ralraRexNumericBox();
            this.nbLastPriceRangeTo = new ralraRexNumericBox();
            this.tabControl1 = new TabControl();
            this.tpMain = new TabPage();
            this.ucMetaPluginSelect5 = new MetaPluginDictionarySelectControl();
            this.ralraRexLabel12 = new ralraRexLabel(this.components);
            this.chkUseVatSal = new CheckBox();
            this.tpCustom = new TabPage();
            this.label1 = new Label();
            this.btnColorPriceSupOutRange = new Button();
            this.groupBox1 = new GroupBox();
            this.panel2 = new Panel();
            this.rbUseMax = new RadioButton();
            this.rbUseMin = new RadioButton();
            this.lbLinkedModels = new ListBox();
            this.toolStrip1 = new ToolStrip();
            this.btnAdd = new ToolStripButton();
            this.btnDelete = new ToolStripButton();
            this.nbLastPriceSupRangeFrom = new ralraRexNumericBox();
            this.lToSupPercent = new Label();
            this.lFromSupPercent = new Label();
            this.lToSupPercentPlus = new Label();
            this.nbLastPriceSupRangeTo = new ralraRexNumericBox();
            this.chkUseLastPriceSupRange = new CheckBox();
            this.tpInvoice = new TabPage();
            this.bTabOrder = new Button();
            this.tpRevaluation = new TabPage();
            this.chkAllowRevaluateAboveApMaxAdprice = new CheckBox();
            this.chkDenyRevaluateBelowMinAdprice = new CheckBox();
            this.chkAllowRevaluateBelowApMinAdprice = new CheckBox();
            this.nbRevaluationMinAdprice = new ralraRexNumericBox();
            this.panel1 = new Panel();
            this.sckAllowUseZeroAdprice = new CheckBox();
            ((ISupportInitialize)this.smartDescr.Properties).BeginInit();
            ((ISupportInitialize)this.smartName.Properties).BeginInit();
            ((ISupportInitialize)this.smartDecimal2.Properties).BeginInit();
            ((ISupportInitialize)this.smartDecimal1.Properties).BeginInit();
            ((ISupportInitialize)this.smartDecimal3.Properties).BeginInit();
            ((ISupportInitialize)this.smartDecimal4.Properties).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tpMain.SuspendLayout();
            this.tpCustom.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tpInvoice.SuspendLayout();
            this.tpRevaluation.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ucButtonsPanel
            // 
            this.ucButtonsPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ucButtonsPanel.Location = new Point(428, 3);
            this.ucButtonsPanel.Name = "ucButtonsPanel";
            this.ucButtonsPanel.Size = new Size(155, 26);
            this.ucButtonsPanel.TabIndex = 0;
            this.ucButtonsPanel.TextButton1 = "&Сохранить";
            this.ucButtonsPanel.TextButton2 = "&Отменить";
            this.ucButtonsPanel.ButtonOkClick += new EventHandler(this.ucButtonsPanel_ButtonOkClick);
            // 
            // ralraRexLabel3
            // 
            this.ralraRexLabel3.AutoSize = true;
            this.ralraRexLabel3.Location = new Point(8, 219);
            this.ralraRexLabel3.Name = "ralraRexLabel3";
            this.ralraRexLabel3.Size = new Size(129, 13);
            this.ralraRexLabel3.TabIndex = 20;
            this.ralraRexLabel3.Text = "Вид схемы расчета цен:";
            // 
            // ucMetaPluginSelect1
            // 
            this.ucMetaPluginSelect1.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucMetaPluginSelect1.ELikeTextOption = ELikeTextOption.None;
            this.ucMetaPluginSelect1.FocusAfterSelectEntity = true;
            this.ucMetaPluginSelect1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Italic);
            this.ucMetaPluginSelect1.Location = new Point(188, 216);
            this.ucMetaPluginSelect1.Name = "ucMetaPluginSelect1";
            this.ucMetaPluginSelect1.PluginMnemocode = "PRICING_PRICE_CALC_SCHEMA_TYPE";
            this.ucMetaPluginSelect1.SelectNextControlAfterSelectEntity = false;
            this.ucMetaPluginSelect1.Size = new Size(385, 20);
            this.ucMetaPluginSelect1.TabIndex = 21;
            this.ucMetaPluginSelect1.UseEnterToOpenPlugin = true;
            this.ucMetaPluginSelect1.UseSpaceToOpenPlugin = true;
            // 
            // ralraRexLabel1
            // 
            this.ralraRexLabel1.AutoSize = true;
            this.ralraRexLabel1.Location = new Point(8, 167);
            this.ralraRexLabel1.Name = "ralraRexLabel1";
            this.ralraRexLabel1.Size = new Size(174, 13);
            this.ralraRexLabel1.TabIndex = 16;
            this.ralraRexLabel1.Text = "Вид схемы предельных наценок:";
            // 
            // ucMetaPluginSelect2
            // 
            this.ucMetaPluginSelect2.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucMetaPluginSelect2.ELikeTextOption = ELikeTextOption.None;
            this.ucMetaPluginSelect2.FocusAfterSelectEntity = true;
            this.ucMetaPluginSelect2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Italic);
            this.ucMetaPluginSelect2.Location = new Point(188, 164);
            this.ucMetaPluginSelect2.Name = "ucMetaPluginSelect2";
            this.ucMetaPluginSelect2.PluginMnemocode = "PRICING_EXTREME_ADPRICE_SCHEMA_TYPE";
            this.ucMetaPluginSelect2.SelectNextControlAfterSelectEntity = false;
            this.ucMetaPluginSelect2.Size = new Size(385, 20);
            this.ucMetaPluginSelect2.TabIndex = 17;
            this.ucMetaPluginSelect2.UseEnterToOpenPlugin = true;
            this.ucMetaPluginSelect2.UseSpaceToOpenPlugin = true;
            // 
            // ralraRexLabel2
            // 
            this.ralraRexLabel2.AutoSize = true;
            this.ralraRexLabel2.Location = new Point(8, 87);
            this.ralraRexLabel2.Name = "ralraRexLabel2";
            this.ralraRexLabel2.Size = new Size(111, 13);
            this.ralraRexLabel2.TabIndex = 8;
            this.ralraRexLabel2.Text = "Вид шкалы наценок:";
            // 
            // ucMetaPluginSelect3
            // 
            this.ucMetaPluginSelect3.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucMetaPluginSelect3.ELikeTextOption = ELikeTextOption.None;
            this.ucMetaPluginSelect3.FocusAfterSelectEntity = true;
            this.ucMetaPluginSelect3.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Italic);
            this.ucMetaPluginSelect3.Location = new Point(188, 84);
            this.ucMetaPluginSelect3.Name = "ucMetaPluginSelect3";
            this.ucMetaPluginSelect3.PluginMnemocode = "PRICING_ADPRICE_SCALE_TYPE";
            this.ucMetaPluginSelect3.SelectNextControlAfterSelectEntity = false;
            this.ucMetaPluginSelect3.Size = new Size(385, 20);
            this.ucMetaPluginSelect3.TabIndex = 9;
            this.ucMetaPluginSelect3.UseEnterToOpenPlugin = true;
            this.ucMetaPluginSelect3.UseSpaceToOpenPlugin = true;
            // 
            // ralraRexLabel4
            // 
            this.ralraRexLabel4.AutoSize = true;
            this.ralraRexLabel4.Location = new Point(8, 114);
            this.ralraRexLabel4.Name = "ralraRexLabel4";
            this.ralraRexLabel4.Size = new Size(103, 13);
            this.ralraRexLabel4.TabIndex = 10;
            this.ralraRexLabel4.Text = "Схема округления:";
            // 
            // ucMetaPluginSelect4
            // 
            this.ucMetaPluginSelect4.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucMetaPluginSelect4.ELikeTextOption = ELikeTextOption.None;
            this.ucMetaPluginSelect4.FocusAfterSelectEntity = true;
            this.ucMetaPluginSelect4.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Italic);
            this.ucMetaPluginSelect4.Location = new Point(188, 111);
            this.ucMetaPluginSelect4.Name = "ucMetaPluginSelect4";
            this.ucMetaPluginSelect4.PluginMnemocode = "PRICING_ROUND_SCHEMA";
            this.ucMetaPluginSelect4.SelectNextControlAfterSelectEntity = false;
            this.ucMetaPluginSelect4.Size = new Size(385, 20);
            this.ucMetaPluginSelect4.TabIndex = 11;
            this.ucMetaPluginSelect4.UseEnterToOpenPlugin = true;
            this.ucMetaPluginSelect4.UseSpaceToOpenPlugin = true;
            // 
            // ralraRexLabel5
            // 
            this.ralraRexLabel5.AutoSize = true;
            this.ralraRexLabel5.Location = new Point(8, 35);
            this.ralraRexLabel5.Name = "ralraRexLabel5";
            this.ralraRexLabel5.Size = new Size(60, 13);
            this.ralraRexLabel5.TabIndex = 2;
            this.ralraRexLabel5.Text = "Описание:";
            this.ralraRexLabel5.Click += new EventHandler(this.ralraRexLabel5_Click);
            // 
            // smartDescr
            // 
            this.smartDescr.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.smartDescr.DataMember = "DESCRIPTION";
            this.smartDescr.FIELD = SmartText.TextFormat.None;
            this.smartDescr.Location = new Point(188, 32);
            this.smartDescr.Mask = "";
            this.smartDescr.Name = "smartDescr";
            this.smartDescr.Properties.AppearanceDisabled.ForeColor = Color.Black;
            this.smartDescr.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.smartDescr.ReadOnly = false;
            this.smartDescr.Size = new Size(385, 20);
            this.smartDescr.TabIndex = 3;
            this.smartDescr.Value = "";
            // 
            // ralraRexLabel6
            // 
            this.ralraRexLabel6.AutoSize = true;
            this.ralraRexLabel6.Location = new Point(8, 9);
            this.ralraRexLabel6.Name = "ralraRexLabel6";
            this.ralraRexLabel6.Size = new Size(86, 13);
            this.ralraRexLabel6.TabIndex = 0;
            this.ralraRexLabel6.Text = "Наименование:";
            // 
            // smartName
            // 
            this.smartName.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.smartName.DataMember = "NAME";
            this.smartName.FIELD = SmartText.TextFormat.None;
            this.smartName.Location = new Point(188, 6);
            this.smartName.Mask = "";
            this.smartName.Name = "smartName";
            this.smartName.Properties.AppearanceDisabled.ForeColor = Color.Black;
            this.smartName.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.smartName.ReadOnly = false;
            this.smartName.Size = new Size(385, 20);
            this.smartName.TabIndex = 1;
            this.smartName.Value = "";
            // 
            // selectPriceType
            // 
            this.selectPriceType.DataMember = "";
            this.selectPriceType.DataMemberId = "";
            this.selectPriceType.Enabled = false;
            this.selectPriceType.Location = new Point(342, 28);
            this.selectPriceType.Name = "selectPriceType";
            this.selectPriceType.ReadOnly = false;
            this.selectPriceType.SelectedIndex = -1;
            this.selectPriceType.Size = new Size(237, 21);
            this.selectPriceType.TabIndex = 8;
            this.selectPriceType.Value = null;
            this.selectPriceType.ValueId = 0L;
            this.selectPriceType.Visible = false;
            // 
            // ralraRexLabel7
            // 
            this.ralraRexLabel7.AutoSize = true;
            this.ralraRexLabel7.Location = new Point(339, 12);
            this.ralraRexLabel7.Name = "ralraRexLabel7";
            this.ralraRexLabel7.Size = new Size(100, 13);
            this.ralraRexLabel7.TabIndex = 7;
            this.ralraRexLabel7.Text = "Тип учетной цены:";
            this.ralraRexLabel7.Visible = false;
            // 
            // smartDecimal2
            // 
            this.smartDecimal2.DataMember = "ADPRICE_PERCENT";
            this.smartDecimal2.EditMask = "### ### ###,##0.00";
            this.smartDecimal2.EditValue = "0.00";
            this.smartDecimal2.Format = ENumFormat.Decimal;
            this.smartDecimal2.Location = new Point(188, 58);
            this.smartDecimal2.Name = "smartDecimal2";
            this.smartDecimal2.Properties.Appearance.Options.UseTextOptions = true;
            this.smartDecimal2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.smartDecimal2.Properties.AppearanceDisabled.ForeColor = Color.Black;
            this.smartDecimal2.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.smartDecimal2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.smartDecimal2.Properties.Mask.EditMask = "### ### ###,##0.00";
            this.smartDecimal2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.smartDecimal2.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.smartDecimal2.Size = new Size(65, 20);
            this.smartDecimal2.TabIndex = 5;
            this.smartDecimal2.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // ralraRexLabel8
            // 
            this.ralraRexLabel8.AutoSize = true;
            this.ralraRexLabel8.Location = new Point(8, 61);
            this.ralraRexLabel8.Name = "ralraRexLabel8";
            this.ralraRexLabel8.Size = new Size(172, 13);
            this.ralraRexLabel8.TabIndex = 4;
            this.ralraRexLabel8.Text = "Процент наценки по умолчанию:";
            // 
            // smartDecimal1
            // 
            this.smartDecimal1.DataMember = "ADPRICE_PERCENT";
            this.smartDecimal1.EditMask = "### ### ###,##0.00";
            this.smartDecimal1.EditValue = "0.00";
            this.smartDecimal1.Format = ENumFormat.Decimal;
            this.smartDecimal1.Location = new Point(508, 58);
            this.smartDecimal1.Name = "smartDecimal1";
            this.smartDecimal1.Properties.Appearance.Options.UseTextOptions = true;
            this.smartDecimal1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.smartDecimal1.Properties.AppearanceDisabled.ForeColor = Color.Black;
            this.smartDecimal1.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.smartDecimal1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.smartDecimal1.Properties.Mask.EditMask = "### ### ###,##0.00";
            this.smartDecimal1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.smartDecimal1.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.smartDecimal1.Size = new Size(65, 20);
            this.smartDecimal1.TabIndex = 7;
            this.smartDecimal1.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // ralraRexLabel9
            // 
            this.ralraRexLabel9.AutoSize = true;
            this.ralraRexLabel9.Location = new Point(265, 61);
            this.ralraRexLabel9.Name = "ralraRexLabel9";
            this.ralraRexLabel9.Size = new Size(237, 13);
            this.ralraRexLabel9.TabIndex = 6;
            this.ralraRexLabel9.Text = "Процент наценки по умолчанию для ЖНВЛП:";
            // 
            // smartDecimal3
            // 
            this.smartDecimal3.DataMember = "ADPRICE_PERCENT";
            this.smartDecimal3.EditMask = "### ### ###,##0.00";
            this.smartDecimal3.EditValue = "0.00";
            this.smartDecimal3.Format = ENumFormat.Decimal;
            this.smartDecimal3.Location = new Point(188, 138);
            this.smartDecimal3.Name = "smartDecimal3";
            this.smartDecimal3.Properties.Appearance.Options.UseTextOptions = true;
            this.smartDecimal3.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.smartDecimal3.Properties.AppearanceDisabled.ForeColor = Color.Black;
            this.smartDecimal3.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.smartDecimal3.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.smartDecimal3.Properties.Mask.EditMask = "### ### ###,##0.00";
            this.smartDecimal3.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.smartDecimal3.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.smartDecimal3.Size = new Size(65, 20);
            this.smartDecimal3.TabIndex = 13;
            this.smartDecimal3.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // ralraRexLabel10
            // 
            this.ralraRexLabel10.AutoSize = true;
            this.ralraRexLabel10.Location = new Point(8, 141);
            this.ralraRexLabel10.Name = "ralraRexLabel10";
            this.ralraRexLabel10.Size = new Size(178, 13);
            this.ralraRexLabel10.TabIndex = 12;
            this.ralraRexLabel10.Text = "Максимальный процент наценки:";
            // 
            // smartDecimal4
            // 
            this.smartDecimal4.DataMember = "ADPRICE_PERCENT";
            this.smartDecimal4.EditMask = "### ### ###,##0.00";
            this.smartDecimal4.EditValue = "0.00";
            this.smartDecimal4.Format = ENumFormat.Decimal;
            this.smartDecimal4.Location = new Point(508, 138);
            this.smartDecimal4.Name = "smartDecimal4";
            this.smartDecimal4.Properties.Appearance.Options.UseTextOptions = true;
            this.smartDecimal4.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.smartDecimal4.Properties.AppearanceDisabled.ForeColor = Color.Black;
            this.smartDecimal4.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.smartDecimal4.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.smartDecimal4.Properties.Mask.EditMask = "### ### ###,##0.00";
            this.smartDecimal4.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.smartDecimal4.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.smartDecimal4.Size = new Size(65, 20);
            this.smartDecimal4.TabIndex = 15;
            this.smartDecimal4.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // ralraRexLabel11
            // 
            this.ralraRexLabel11.AutoSize = true;
            this.ralraRexLabel11.Location = new Point(259, 141);
            this.ralraRexLabel11.Name = "ralraRexLabel11";
            this.ralraRexLabel11.Size = new Size(243, 13);
            this.ralraRexLabel11.TabIndex = 14;
            this.ralraRexLabel11.Text = "Максимальный процент наценки для ЖНВЛП:";
            // 
            // chkIncludeSupplierAdprice
            // 
            this.chkIncludeSupplierAdprice.CheckAlign = ContentAlignment.MiddleRight;
            this.chkIncludeSupplierAdprice.Location = new Point(9, 271);
            this.chkIncludeSupplierAdprice.Name = "chkIncludeSupplierAdprice";
            this.chkIncludeSupplierAdprice.Size = new Size(564, 17);
            this.chkIncludeSupplierAdprice.TabIndex = 23;
            this.chkIncludeSupplierAdprice.Text = "Учитывать % наценки оптовый, при контроле превышения максимального % наценки";
            this.chkIncludeSupplierAdprice.UseVisualStyleBackColor = true;
            // 
            // chkUseLastPrice
            // 
            this.chkUseLastPrice.Location = new Point(8, 3);
            this.chkUseLastPrice.Name = "chkUseLastPrice";
            this.chkUseLastPrice.Size = new Size(312, 62);
            this.chkUseLastPrice.TabIndex = 0;
            this.chkUseLastPrice.Text = "Устанавливать последнюю розничную цену, если \r\nне найдена строка ассортиментного плана для товара \r\nили ассортиментный план не используется при расчете";
            this.chkUseLastPrice.UseVisualStyleBackColor = true;
            this.chkUseLastPrice.CheckedChanged += new EventHandler(this.chkUseLastPrice_CheckedChanged);
            // 
            // sckUseAp
            // 
            this.sckUseAp.CheckAlign = ContentAlignment.MiddleRight;
            this.sckUseAp.Location = new Point(9, 294);
            this.sckUseAp.Name = "sckUseAp";
            this.sckUseAp.Size = new Size(564, 16);
            this.sckUseAp.TabIndex = 24;
            this.sckUseAp.Text = "Использовать ассортиментный план при рассчете";
            this.sckUseAp.UseVisualStyleBackColor = true;
            // 
            // chkUseLastPriceRange
            // 
            this.chkUseLastPriceRange.AutoSize = true;
            this.chkUseLastPriceRange.Enabled = false;
            this.chkUseLastPriceRange.Location = new Point(27, 65);
            this.chkUseLastPriceRange.Name = "chkUseLastPriceRange";
            this.chkUseLastPriceRange.Size = new Size(162, 17);
            this.chkUseLastPriceRange.TabIndex = 1;
            this.chkUseLastPriceRange.Text = "Коридор стабильности от -";
            this.chkUseLastPriceRange.UseVisualStyleBackColor = true;
            this.chkUseLastPriceRange.CheckedChanged += new EventHandler(this.chkUseLastPriceRange_CheckedChanged);
            // 
            // lFromPercent
            // 
            this.lFromPercent.AutoSize = true;
            this.lFromPercent.Enabled = false;
            this.lFromPercent.Location = new Point(217, 66);
            this.lFromPercent.Name = "lFromPercent";
            this.lFromPercent.Size = new Size(15, 13);
            this.lFromPercent.TabIndex = 3;
            this.lFromPercent.Text = "%";
            // 
            // lToPercent
            // 
            this.lToPercent.AutoSize = true;
            this.lToPercent.Enabled = false;
            this.lToPercent.Location = new Point(217, 79);
            this.lToPercent.Name = "lToPercent";
            this.lToPercent.Size = new Size(114, 13);
            this.lToPercent.TabIndex = 6;
            this.lToPercent.Text = "% от розничной цены";
            // 
            // lToPercentPlus
            // 
            this.lToPercentPlus.AutoSize = true;
            this.lToPercentPlus.Enabled = false;
            this.lToPercentPlus.Location = new Point(161, 79);
            this.lToPercentPlus.Name = "lToPercentPlus";
            this.lToPercentPlus.Size = new Size(28, 13);
            this.lToPercentPlus.TabIndex = 4;
            this.lToPercentPlus.Text = "до +";
            // 
            // nbLastPriceRangeFrom
            // 
            this.nbLastPriceRangeFrom.BorderStyle = BorderStyle.None;
            this.nbLastPriceRangeFrom.DecimalPlaces = 0;
            this.nbLastPriceRangeFrom.DecimalSeparator = '.';
            this.nbLastPriceRangeFrom.Enabled = false;
            this.nbLastPriceRangeFrom.Location = new Point(195, 66);
            this.nbLastPriceRangeFrom.MaxLength = 2;
            this.nbLastPriceRangeFrom.Name = "nbLastPriceRangeFrom";
            this.nbLastPriceRangeFrom.Positive = true;
            this.nbLastPriceRangeFrom.Size = new Size(24, 13);
            this.nbLastPriceRangeFrom.TabIndex = 2;
            this.nbLastPriceRangeFrom.Text = "3";
            this.nbLastPriceRangeFrom.ThousandSeparator = ' ';
            this.nbLastPriceRangeFrom.TypingMode = TypingMode.Normal;
            this.nbLastPriceRangeFrom.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // nbLastPriceRangeTo
            // 
            this.nbLastPriceRangeTo.BorderStyle = BorderStyle.None;
            this.nbLastPriceRangeTo.DecimalPlaces = 0;
            this.nbLastPriceRangeTo.DecimalSeparator = '.';
            this.nbLastPriceRangeTo.Enabled = false;
            this.nbLastPriceRangeTo.Location = new Point(195, 79);
            this.nbLastPriceRangeTo.MaxLength = 2;
            this.nbLastPriceRangeTo.Name = "nbLastPriceRangeTo";
            this.nbLastPriceRangeTo.Positive = true;
            this.nbLastPriceRangeTo.Size = new Size(24, 13);
            this.nbLastPriceRangeTo.TabIndex = 5;
            this.nbLastPriceRangeTo.Text = "3";
            this.nbLastPriceRangeTo.ThousandSeparator = ' ';
            this.nbLastPriceRangeTo.TypingMode = TypingMode.Normal;
            this.nbLastPriceRangeTo.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpMain);
            this.tabControl1.Controls.Add(this.tpCustom);
            this.tabControl1.Controls.Add(this.tpInvoice);
            this.tabControl1.Controls.Add(this.tpRevaluation);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(595, 343);
            this.tabControl1.TabIndex = 0;
            // 
            // tpMain
            // 
            this.tpMain.Controls.Add(this.sckAllowUseZeroAdprice);
            this.tpMain.Controls.Add(this.ucMetaPluginSelect5);
            this.tpMain.Controls.Add(this.ralraRexLabel12);
            this.tpMain.Controls.Add(this.chkUseVatSal);
            this.tpMain.Controls.Add(this.ralraRexLabel6);
            this.tpMain.Controls.Add(this.ucMetaPluginSelect1);
            this.tpMain.Controls.Add(this.ralraRexLabel3);
            this.tpMain.Controls.Add(this.sckUseAp);
            this.tpMain.Controls.Add(this.ucMetaPluginSelect2);
            this.tpMain.Controls.Add(this.ralraRexLabel1);
            this.tpMain.Controls.Add(this.ucMetaPluginSelect3);
            this.tpMain.Controls.Add(this.chkIncludeSupplierAdprice);
            this.tpMain.Controls.Add(this.ralraRexLabel2);
            this.tpMain.Controls.Add(this.ucMetaPluginSelect4);
            this.tpMain.Controls.Add(this.smartDecimal4);
            this.tpMain.Controls.Add(this.ralraRexLabel4);
            this.tpMain.Controls.Add(this.ralraRexLabel11);
            this.tpMain.Controls.Add(this.smartName);
            this.tpMain.Controls.Add(this.smartDecimal3);
            this.tpMain.Controls.Add(this.smartDescr);
            this.tpMain.Controls.Add(this.ralraRexLabel10);
            this.tpMain.Controls.Add(this.ralraRexLabel5);
            this.tpMain.Controls.Add(this.smartDecimal1);
            this.tpMain.Controls.Add(this.ralraRexLabel9);
            this.tpMain.Controls.Add(this.smartDecimal2);
            this.tpMain.Controls.Add(this.ralraRexLabel8);
            this.tpMain.Location = new Point(4, 22);
            this.tpMain.Name = "tpMain";
            this.tpMain.Padding = new Padding(3);
            this.tpMain.Size = new Size(587, 342);
            this.tpMain.TabIndex = 0;
            this.tpMain.Text = "Основные настройки";
            this.tpMain.UseVisualStyleBackColor = true;
            // 
            // ucMetaPluginSelect5
            // 
            this.ucMetaPluginSelect5.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucMetaPluginSelect5.ELikeTextOption = ELikeTextOption.None;
            this.ucMetaPluginSelect5.FocusAfterSelectEntity = true;
            this.ucMetaPluginSelect5.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Italic);
            this.ucMetaPluginSelect5.Location = new Point(188, 190);
            this.ucMetaPluginSelect5.Name = "ucMetaPluginSelect5";
            this.ucMetaPluginSelect5.PluginMnemocode = "PRICING_MIN_ADPRICE_SCHEMA_TYPE";
            this.ucMetaPluginSelect5.SelectNextControlAfterSelectEntity = false;
            this.ucMetaPluginSelect5.Size = new Size(385, 20);
            this.ucMetaPluginSelect5.TabIndex = 19;
            this.ucMetaPluginSelect5.UseEnterToOpenPlugin = true;
            this.ucMetaPluginSelect5.UseSpaceToOpenPlugin = true;
            // 
            // ralraRexLabel12
            // 
            this.ralraRexLabel12.AutoSize = true;
            this.ralraRexLabel12.Location = new Point(8, 193);
            this.ralraRexLabel12.Name = "ralraRexLabel12";
            this.ralraRexLabel12.Size = new Size(136, 13);
            this.ralraRexLabel12.TabIndex = 18;
            this.ralraRexLabel12.Text = "Вид схемы мин. наценок:";
            // 
            // chkUseVatSal
            // 
            this.chkUseVatSal.CheckAlign = ContentAlignment.MiddleRight;
            this.chkUseVatSal.Location = new Point(9, 249);
            this.chkUseVatSal.Name = "chkUseVatSal";
            this.chkUseVatSal.Size = new Size(564, 17);
            this.chkUseVatSal.TabIndex = 22;
            this.chkUseVatSal.Text = "Учитывать НДС розничный";
            this.chkUseVatSal.UseVisualStyleBackColor = true;
            // 
            // tpCustom
            // 
            this.tpCustom.Controls.Add(this.label1);
            this.tpCustom.Controls.Add(this.btnColorPriceSupOutRange);
            this.tpCustom.Controls.Add(this.groupBox1);
            this.tpCustom.Controls.Add(this.nbLastPriceSupRangeFrom);
            this.tpCustom.Controls.Add(this.lToSupPercent);
            this.tpCustom.Controls.Add(this.lFromSupPercent);
            this.tpCustom.Controls.Add(this.lToSupPercentPlus);
            this.tpCustom.Controls.Add(this.nbLastPriceSupRangeTo);
            this.tpCustom.Controls.Add(this.chkUseLastPriceSupRange);
            this.tpCustom.Controls.Add(this.chkUseLastPrice);
            this.tpCustom.Controls.Add(this.ralraRexLabel7);
            this.tpCustom.Controls.Add(this.selectPriceType);
            this.tpCustom.Controls.Add(this.nbLastPriceRangeFrom);
            this.tpCustom.Controls.Add(this.lToPercent);
            this.tpCustom.Controls.Add(this.lFromPercent);
            this.tpCustom.Controls.Add(this.lToPercentPlus);
            this.tpCustom.Controls.Add(this.chkUseLastPriceRange);
            this.tpCustom.Controls.Add(this.nbLastPriceRangeTo);
            this.tpCustom.Location = new Point(4, 22);
            this.tpCustom.Name = "tpCustom";
            this.tpCustom.Size = new Size(587, 317);
            this.tpCustom.TabIndex = 3;
            this.tpCustom.Text = "Дополнительно";
            this.tpCustom.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Location = new Point(339, 63);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(234, 29);
            this.label1.TabIndex = 17;
            this.label1.Text = "Выделение строк документа при выходе из ценового коридора:";
            // 
            // btnColorPriceSupOutRange
            // 
            this.btnColorPriceSupOutRange.Location = new Point(342, 96);
            this.btnColorPriceSupOutRange.Margin = new Padding(4);
            this.btnColorPriceSupOutRange.Name = "btnColorPriceSupOutRange";
            this.btnColorPriceSupOutRange.Size = new Size(100, 28);
            this.btnColorPriceSupOutRange.TabIndex = 16;
            this.btnColorPriceSupOutRange.UseVisualStyleBackColor = true;
            this.btnColorPriceSupOutRange.Click += new EventHandler(this.btnColorPriceSupOutRange_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.lbLinkedModels);
            this.groupBox1.Controls.Add(this.toolStrip1);
            this.groupBox1.Location = new Point(8, 134);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(571, 180);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Связанные модели ценообразования";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbUseMax);
            this.panel2.Controls.Add(this.rbUseMin);
            this.panel2.Dock = DockStyle.Right;
            this.panel2.Location = new Point(407, 41);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(161, 136);
            this.panel2.TabIndex = 3;
            // 
            // rbUseMax
            // 
            this.rbUseMax.AutoSize = true;
            this.rbUseMax.Location = new Point(3, 36);
            this.rbUseMax.Name = "rbUseMax";
            this.rbUseMax.Size = new Size(156, 17);
            this.rbUseMax.TabIndex = 1;
            this.rbUseMax.Text = "Использовать макс. цену";
            this.rbUseMax.UseVisualStyleBackColor = true;
            // 
            // rbUseMin
            // 
            this.rbUseMin.AutoSize = true;
            this.rbUseMin.Checked = true;
            this.rbUseMin.Location = new Point(3, 13);
            this.rbUseMin.Name = "rbUseMin";
            this.rbUseMin.Size = new Size(150, 17);
            this.rbUseMin.TabIndex = 0;
            this.rbUseMin.TabStop = true;
            this.rbUseMin.Text = "Использовать мин. цену";
            this.rbUseMin.UseVisualStyleBackColor = true;
            // 
            // lbLinkedModels
            // 
            this.lbLinkedModels.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lbLinkedModels.DisplayMember = "Name";
            this.lbLinkedModels.FormattingEnabled = true;
            this.lbLinkedModels.Location = new Point(0, 44);
            this.lbLinkedModels.Name = "lbLinkedModels";
            this.lbLinkedModels.Size = new Size(401, 134);
            this.lbLinkedModels.TabIndex = 2;
            this.lbLinkedModels.ValueMember = "IdLinkedModel";
            this.lbLinkedModels.SelectedValueChanged += new EventHandler(this.lbLinkedModels_SelectedValueChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.btnAdd, this.btnDelete });
            this.toolStrip1.Location = new Point(3, 16);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(565, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAdd
            // 
            this.btnAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnAdd.Image = (Image)resources.GetObject("btnAdd.Image");
            this.btnAdd.ImageTransparentColor = Color.Magenta;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(23, 22);
            this.btnAdd.Text = "toolStripButton1";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnDelete.Image = (Image)resources.GetObject("btnDelete.Image");
            this.btnDelete.ImageTransparentColor = Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(23, 22);
            this.btnDelete.Text = "toolStripButton4";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // nbLastPriceSupRangeFrom
            // 
            this.nbLastPriceSupRangeFrom.BorderStyle = BorderStyle.None;
            this.nbLastPriceSupRangeFrom.DecimalPlaces = 0;
            this.nbLastPriceSupRangeFrom.DecimalSeparator = '.';
            this.nbLastPriceSupRangeFrom.Enabled = false;
            this.nbLastPriceSupRangeFrom.Location = new Point(195, 102);
            this.nbLastPriceSupRangeFrom.MaxLength = 2;
            this.nbLastPriceSupRangeFrom.Name = "nbLastPriceSupRangeFrom";
            this.nbLastPriceSupRangeFrom.Positive = true;
            this.nbLastPriceSupRangeFrom.Size = new Size(24, 13);
            this.nbLastPriceSupRangeFrom.TabIndex = 10;
            this.nbLastPriceSupRangeFrom.Text = "3";
            this.nbLastPriceSupRangeFrom.ThousandSeparator = ' ';
            this.nbLastPriceSupRangeFrom.TypingMode = TypingMode.Normal;
            this.nbLastPriceSupRangeFrom.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // lToSupPercent
            // 
            this.lToSupPercent.AutoSize = true;
            this.lToSupPercent.Enabled = false;
            this.lToSupPercent.Location = new Point(217, 115);
            this.lToSupPercent.Name = "lToSupPercent";
            this.lToSupPercent.Size = new Size(102, 13);
            this.lToSupPercent.TabIndex = 14;
            this.lToSupPercent.Text = "% от оптовой цены";
            // 
            // lFromSupPercent
            // 
            this.lFromSupPercent.AutoSize = true;
            this.lFromSupPercent.Enabled = false;
            this.lFromSupPercent.Location = new Point(217, 102);
            this.lFromSupPercent.Name = "lFromSupPercent";
            this.lFromSupPercent.Size = new Size(15, 13);
            this.lFromSupPercent.TabIndex = 11;
            this.lFromSupPercent.Text = "%";
            // 
            // lToSupPercentPlus
            // 
            this.lToSupPercentPlus.AutoSize = true;
            this.lToSupPercentPlus.Enabled = false;
            this.lToSupPercentPlus.Location = new Point(161, 115);
            this.lToSupPercentPlus.Name = "lToSupPercentPlus";
            this.lToSupPercentPlus.Size = new Size(28, 13);
            this.lToSupPercentPlus.TabIndex = 12;
            this.lToSupPercentPlus.Text = "до +";
            // 
            // nbLastPriceSupRangeTo
            // 
            this.nbLastPriceSupRangeTo.BorderStyle = BorderStyle.None;
            this.nbLastPriceSupRangeTo.DecimalPlaces = 0;
            this.nbLastPriceSupRangeTo.DecimalSeparator = '.';
            this.nbLastPriceSupRangeTo.Enabled = false;
            this.nbLastPriceSupRangeTo.Location = new Point(195, 115);
            this.nbLastPriceSupRangeTo.MaxLength = 2;
            this.nbLastPriceSupRangeTo.Name = "nbLastPriceSupRangeTo";
            this.nbLastPriceSupRangeTo.Positive = true;
            this.nbLastPriceSupRangeTo.Size = new Size(24, 13);
            this.nbLastPriceSupRangeTo.TabIndex = 13;
            this.nbLastPriceSupRangeTo.Text = "3";
            this.nbLastPriceSupRangeTo.ThousandSeparator = ' ';
            this.nbLastPriceSupRangeTo.TypingMode = TypingMode.Normal;
            this.nbLastPriceSupRangeTo.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // chkUseLastPriceSupRange
            // 
            this.chkUseLastPriceSupRange.AutoSize = true;
            this.chkUseLastPriceSupRange.Enabled = false;
            this.chkUseLastPriceSupRange.Location = new Point(27, 98);
            this.chkUseLastPriceSupRange.Name = "chkUseLastPriceSupRange";
            this.chkUseLastPriceSupRange.Size = new Size(162, 17);
            this.chkUseLastPriceSupRange.TabIndex = 9;
            this.chkUseLastPriceSupRange.Text = "Коридор стабильности от -";
            this.chkUseLastPriceSupRange.UseVisualStyleBackColor = true;
            this.chkUseLastPriceSupRange.CheckedChanged += new EventHandler(this.chkUseLastPriceSupRange_CheckedChanged);
            // 
            // tpInvoice
            // 
            this.tpInvoice.Controls.Add(this.bTabOrder);
            this.tpInvoice.Location = new Point(4, 22);
            this.tpInvoice.Name = "tpInvoice";
            this.tpInvoice.Padding = new Padding(3);
            this.tpInvoice.Size = new Size(587, 317);
            this.tpInvoice.TabIndex = 4;
            this.tpInvoice.Text = "Приходная накладная";
            this.tpInvoice.UseVisualStyleBackColor = true;
            // 
            // bTabOrder
            // 
            this.bTabOrder.Location = new Point(19, 15);
            this.bTabOrder.Name = "bTabOrder";
            this.bTabOrder.Size = new Size(188, 38);
            this.bTabOrder.TabIndex = 0;
            this.bTabOrder.Text = "Порядок обхода полей в диалоге \"Строка приходной накладной\"";
            this.bTabOrder.UseVisualStyleBackColor = true;
            this.bTabOrder.Click += new EventHandler(this.bTabOrder_Click);
            // 
            // tpRevaluation
            // 
            this.tpRevaluation.Controls.Add(this.chkAllowRevaluateAboveApMaxAdprice);
            this.tpRevaluation.Controls.Add(this.chkDenyRevaluateBelowMinAdprice);
            this.tpRevaluation.Controls.Add(this.chkAllowRevaluateBelowApMinAdprice);
            this.tpRevaluation.Controls.Add(this.nbRevaluationMinAdprice);
            this.tpRevaluation.Location = new Point(4, 22);
            this.tpRevaluation.Name = "tpRevaluation";
            this.tpRevaluation.Size = new Size(587, 317);
            this.tpRevaluation.TabIndex = 2;
            this.tpRevaluation.Text = "Переоценка";
            this.tpRevaluation.UseVisualStyleBackColor = true;
            // 
            // chkAllowRevaluateAboveApMaxAdprice
            // 
            this.chkAllowRevaluateAboveApMaxAdprice.AutoSize = true;
            this.chkAllowRevaluateAboveApMaxAdprice.Location = new Point(18, 36);
            this.chkAllowRevaluateAboveApMaxAdprice.Name = "chkAllowRevaluateAboveApMaxAdprice";
            this.chkAllowRevaluateAboveApMaxAdprice.Size = new Size(329, 17);
            this.chkAllowRevaluateAboveApMaxAdprice.TabIndex = 1;
            this.chkAllowRevaluateAboveApMaxAdprice.Text = "Разрешить переоценивать товар выше макс. наценки в АП";
            this.chkAllowRevaluateAboveApMaxAdprice.UseVisualStyleBackColor = true;
            // 
            // chkDenyRevaluateBelowMinAdprice
            // 
            this.chkDenyRevaluateBelowMinAdprice.AutoSize = true;
            this.chkDenyRevaluateBelowMinAdprice.Location = new Point(18, 59);
            this.chkDenyRevaluateBelowMinAdprice.Name = "chkDenyRevaluateBelowMinAdprice";
            this.chkDenyRevaluateBelowMinAdprice.Size = new Size(305, 17);
            this.chkDenyRevaluateBelowMinAdprice.TabIndex = 2;
            this.chkDenyRevaluateBelowMinAdprice.Text = "Не разрешать переоценивать ниже процента наценки:";
            this.chkDenyRevaluateBelowMinAdprice.UseVisualStyleBackColor = true;
            this.chkDenyRevaluateBelowMinAdprice.CheckedChanged += new EventHandler(this.chkDenyRevaluateBelowMinAdprice_CheckedChanged);
            // 
            // chkAllowRevaluateBelowApMinAdprice
            // 
            this.chkAllowRevaluateBelowApMinAdprice.AutoSize = true;
            this.chkAllowRevaluateBelowApMinAdprice.Location = new Point(18, 13);
            this.chkAllowRevaluateBelowApMinAdprice.Name = "chkAllowRevaluateBelowApMinAdprice";
            this.chkAllowRevaluateBelowApMinAdprice.Size = new Size(321, 17);
            this.chkAllowRevaluateBelowApMinAdprice.TabIndex = 0;
            this.chkAllowRevaluateBelowApMinAdprice.Text = "Разрешить переоценивать товар ниже мин. наценки в АП";
            this.chkAllowRevaluateBelowApMinAdprice.UseVisualStyleBackColor = true;
            // 
            // nbRevaluationMinAdprice
            // 
            this.nbRevaluationMinAdprice.DecimalPlaces = 2;
            this.nbRevaluationMinAdprice.DecimalSeparator = '.';
            this.nbRevaluationMinAdprice.Enabled = false;
            this.nbRevaluationMinAdprice.Location = new Point(342, 57);
            this.nbRevaluationMinAdprice.MaxLength = 5;
            this.nbRevaluationMinAdprice.Name = "nbRevaluationMinAdprice";
            this.nbRevaluationMinAdprice.Positive = true;
            this.nbRevaluationMinAdprice.Size = new Size(44, 20);
            this.nbRevaluationMinAdprice.TabIndex = 3;
            this.nbRevaluationMinAdprice.Text = "0.00";
            this.nbRevaluationMinAdprice.ThousandSeparator = ' ';
            this.nbRevaluationMinAdprice.TypingMode = TypingMode.Normal;
            this.nbRevaluationMinAdprice.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ucButtonsPanel);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 343);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(595, 32);
            this.panel1.TabIndex = 1;
            // 
            // sckAllowUseZeroAdprice
            // 
            this.sckAllowUseZeroAdprice.CheckAlign = ContentAlignment.MiddleRight;
            this.sckAllowUseZeroAdprice.Location = new Point(9, 315);
            this.sckAllowUseZeroAdprice.Name = "sckAllowUseZeroAdprice";
            this.sckAllowUseZeroAdprice.Size = new Size(564, 16);
            this.sckAllowUseZeroAdprice.TabIndex = 25;
            this.sckAllowUseZeroAdprice.Text = "Разрешить использование нулевой наценки";
            this.sckAllowUseZeroAdprice.UseVisualStyleBackColor = true;
            // 
            // PricingModelForm
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(595, 400);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "PricingModelForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Модель ценообразования";
            ((ISupportInitialize)this.smartDescr.Properties).EndInit();
            ((ISupportInitialize)this.smartName.Properties).EndInit();
            ((ISupportInitialize)this.smartDecimal2.Properties).EndInit();
            ((ISupportInitialize)this.smartDecimal1.Properties).EndInit();
            ((ISupportInitialize)this.smartDecimal3.Properties).EndInit();
            ((ISupportInitialize)this.smartDecimal4.Properties).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tpMain.ResumeLayout(false);
            this.tpMain.PerformLayout();
            this.tpCustom.ResumeLayout(false);
            this.tpCustom.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tpInvoice.ResumeLayout(false);
            this.tpRevaluation.ResumeLayout(false);
            this.tpRevaluation.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

/*
 * Edits one line of an inventory sheet in a modal dialog, working on a clone of the item given to
 * Init, which is exposed as Item. Init must run before the form is shown, because almost every
 * handler reads Item, OwnerForm or the callback it stores. Init loads the controls
 * (Object2Control) and then sets which of them can be edited (SetControlsState). Each editable
 * price box records its value on Enter. On Validated, PriceValidated copies every price into Item,
 * passes the edited field to the owner's recalculation callback, and writes the results back. OK
 * runs Save, which reads all controls into Item, validates them and, for an already counted line,
 * merges quantities before closing with DialogResult.OK.
 */
using ralraRex.CommonEx.Controls;
using ralraRex.Controls.NewControls;
using ralraRex.CommonEx.Series.New.Client;
using ralraRex.Contracts.Client.GosContract;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Dictionary.Client.ScalingRatio;
using ralraRex.Dictionary.Client.StorePlace;
using ralraRex.Dictionary.Client.StorePlace.New;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Inventory.BusinessObjects;
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject; // для INVENTORY_VED_ITEM
using ralraRex.Inventory.Client.InventoryVed.New.Server;        // для INVENTORY_VED_ITEM_BL
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Client.Controls.CustomAutoComplete;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.TabOrder;
using ralraRex.SupplierDataCheck;
using System;
using System.Collections.Generic;
using System.Linq; // для .Where, .Any
using System.Windows.Forms;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client
{
    /// <summary>
    /// Форма для добавления/редактирования строки инвентаризационной ведомости
    /// </summary>
    public class InventoryVedItemForm : Form
    {
        #region Fields

        /// <summary>
        /// Created only outside design mode, and bound to neRegisterPrice with a locator built on
        /// this form.
        /// </summary>
        private readonly RegisterPriceSelectBehavior _registerPriceSelectBehavior;
        /// <summary>
        /// True only when Init ran in EditCounted mode with a new item; Save then adds the earlier
        /// quantity to the one entered now.
        /// </summary>
        private bool _alreadyCounted;
        /// <summary>
        /// Recalculation supplied by the owner. It is called with the item, an entry name (null for
        /// a full recount), the edited value and two flags: whether the retail markup may change
        /// and whether the retail VAT sum is kept.
        /// </summary>
        private CalculateInventoryVedItemHandler _calculateCallback;
        /// <summary>
        /// Value of the price box at the moment it got focus; PriceValidated skips recalculation
        /// when the box still holds it. The handlers below set it to -999 so that the equality
        /// check does not match the current value.
        /// </summary>
        private decimal _oldValue;
        /// <summary>
        /// The item exactly as passed to Init; only its QUANTITY is read afterwards, for the
        /// already counted case.
        /// </summary>
        private INVENTORY_VED_ITEM _originalItem;
        /// <summary>
        /// Null when the parent form is some other BaseForm; SetControlsState treats null as "no
        /// KIZ scan restriction".
        /// </summary>
        private InventoryVedForm _inventoryVedForm;

        /// <summary>
        /// Флаг - используется прежний выбор места хранения или нет
        /// </summary>
        private bool isGardelia;

        #endregion //Fields

        /// <summary>
        /// Designer constructor; the price select behaviour is skipped in design mode.
        /// </summary>
        public InventoryVedItemForm()
        {
            InitializeComponent();

            if (!DesignMode)
            {
                _registerPriceSelectBehavior = new RegisterPriceSelectBehavior(neRegisterPrice, new RegisterPriceItemLocator(this));
            }
        }

        /// <summary>
        /// Объект формы
        /// </summary>
        public INVENTORY_VED_ITEM Item { get; private set; }

        /// <summary>
        /// Режим редактирования
        /// </summary>
        public EEditMode EditMode { get; private set; }

        /// <summary>
        /// Главная форма
        /// </summary>
        internal ralraRex.CommonEx.Base.ObjectController.BaseForm OwnerForm { get; private set; }

        /// <summary>
        /// Disposes the register price behaviour before the designer components and the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _registerPriceSelectBehavior.Dispose();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stores the clone, the mode, the callback and the owner, then fills and locks the
        /// controls. In EditCounted mode with a non-null newItem, the clone takes newItem's
        /// quantity and is recounted at once. Example: 5 were counted before and newItem carries 3.
        /// The form shows 3 in the quantity box, the label reads "Уже подобрано: 5", and Save later
        /// stores 8.
        /// </summary>
        public void Init(INVENTORY_VED_ITEM item,
                         INVENTORY_VED_ITEM newItem,
                         EEditMode editMode,
                         CalculateInventoryVedItemHandler callback,
                         ralraRex.CommonEx.Base.ObjectController.BaseForm parentForm)
        {
            _originalItem = item;
            // Edits go to the clone, so Cancel leaves _originalItem's fields as they were.
            Item = (INVENTORY_VED_ITEM)item.Clone();
            EditMode = editMode;
            _calculateCallback = callback;
            OwnerForm = parentForm;

            _inventoryVedForm = parentForm as InventoryVedForm;

            if (editMode == EEditMode.EditCounted && (newItem != null))
            {
                _alreadyCounted = true;
                Item.QUANTITY = newItem.QUANTITY;
                lAlreadyCounted.Visible = true;
                lAlreadyCounted.Text = string.Format("Уже подобрано: {0}", _originalItem.QUANTITY);
                // Null entry name with zero value asks the callback to recount the whole row for
                // the new quantity; the last flag keeps the retail VAT sum.
                _calculateCallback(Item, null, 0, false, true);
            }
            else
            {
                lAlreadyCounted.Visible = false;
            }

            // Weight goods get the weight number format for quantity; all other goods get whole
            // units.
            neQuantity.Behavior.Settings = item.IS_WEIGHT
                ? NumericBehaviorSettings.Weight
                : NumericBehaviorSettings.N0;

            // Values must be in the controls before SetControlsState, which reads Item and the
            // owner's rights.
            Object2Control();
            SetControlsState();
        }

        /// <summary>
        /// Reverse of Object2Control: copies every field from the controls into Item and finishes
        /// with the prices through Control2Price.
        /// </summary>
        private void Control2Object()
        {
            Item.INCOMING_NUMBER = tbIncomingNumber.Text;
            // An unchecked date picker gives null, which is stored as DateTime.MinValue; the bill
            // date on the next lines is handled the same way.
            Item.INCOMING_DATE = dtpIncominglDate.Value ?? DateTime.MinValue;
            Item.INCOMING_BILL_NUMBER = tbIncomingBillNumber.Text;
            Item.INCOMING_BILL_DATE = dtpIncomingBillDate.Value ?? DateTime.MinValue;
            Item.GTD = tbGTD.Text;
            Item.ID_SCALING_RATIO = mpScalingRatio.Id;
            Item.SCALING_RATIO_NAME = mpScalingRatio.Text;
            Item.GTD = tbGTD.Text;
            Item.ID_SUPPLIER = mpSupplier.Id;
            Item.SUPPLIER_NAME = mpSupplier.Text;
            Item.ID_CONTRACT = mpContract.Guid;
            Item.CONTRACT_NAME = mpContract.Text;
            // When no supply state contract is selected, its id, date and name become Guid.Empty,
            // MinValue and null.
            Item.ID_GOSCONTRACT_FOR_SUPPLY = (ucGoscontractForSupply.Contract != null) ? ucGoscontractForSupply.Contract.ID_GOS_CONTRACT : Guid.Empty;
            Item.GOSCONTRACT_FOR_SUPPLY_DATE = (ucGoscontractForSupply.Contract != null) ? ucGoscontractForSupply.Contract.DATE : DateTime.MinValue;
            Item.GOSCONTRACT_FOR_SUPPLY_NAME = (ucGoscontractForSupply.Contract != null) ? ucGoscontractForSupply.Contract.NAME : null;
            Item.ID_GOSCONTRACT_FOR_SERVICE = ucGoscontractForService.Guid;
            Item.GOSCONTRACT_FOR_SERVICE_NAME = (ucGoscontractForService.Guid != Guid.Empty) ? ucGoscontractForService.Text : null;
            // The service contract date is read from the DATE_BEGIN column of the selected row,
            // and only when a contract is chosen.
            Item.GOSCONTRACT_FOR_SERVICE_DATE = (ucGoscontractForService.Guid != Guid.Empty) ? ucGoscontractForService.Value.Row.GetDate("DATE_BEGIN") : DateTime.MinValue;
            // With isGardelia set, the name comes from the old store place view and the id is left
            // empty. Otherwise both come from the new selector, and the name is null when nothing
            // is selected there.
            Item.STORE_PLACE_NAME = isGardelia ? mpStorePlace.Text : mpStorePlaceNew.Value == null ? null : mpStorePlaceNew.Value.Text;
            Item.ID_STORE_PLACE = isGardelia ? Guid.Empty : mpStorePlaceNew.Guid;
            Control2Price();
        }

        /// <summary>
        /// Fills the controls from Item. Handlers on selectors and the bill date are detached
        /// around each assignment, so loading does not run them. For example, the contract handler
        /// would otherwise fetch a supplier price and overwrite the loaded prices.
        /// </summary>
        private void Object2Control()
        {
            tbIncomingNumber.Text = Item.INCOMING_NUMBER;
            dtpIncominglDate.Value = Item.INCOMING_DATE;
            tbIncomingBillNumber.Text = Item.INCOMING_BILL_NUMBER;
            dtpIncomingBillDate.ValueChanged -= dtpIncomingBillDate_ValueChanged;
            dtpIncomingBillDate.Value = Item.INCOMING_BILL_DATE;
            dtpIncomingBillDate.ValueChanged += dtpIncomingBillDate_ValueChanged;
            tbGTD.Text = Item.GTD;
            // Name on the first line; producer and country are joined with nothing between them on
            // the second.
            labelGoods.Text = String.Format("{0}\r\n{1}{2}", Item.GOODS_NAME, Item.PRODUCER_NAME, Item.COUNTRY);
            mpScalingRatio.ValueChanged -= mpScalingRatio_ValueChanged;
            mpScalingRatio.Id = Item.ID_SCALING_RATIO;
            mpScalingRatio.ValueChanged += mpScalingRatio_ValueChanged;
            tbGTD.Text = Item.GTD;
            mpSupplier.ValueChanged -= mpSupplier_ValueChanged;
            mpSupplier.Id = Item.ID_SUPPLIER;
            mpSupplier.ValueChanged += mpSupplier_ValueChanged;
            mpContract.ValueChanged -= mpContract_ValueChanged;
            mpContract.Guid = Item.ID_CONTRACT;
            mpContract.ValueChanged += mpContract_ValueChanged;
            // isGardelia is set in the Load handler, so this branch is correct only when
            // Object2Control runs after Load has fired.
            if (isGardelia)
            {
                // Если видимый мп прежний
                mpStorePlace.Init(Item.ID_GOODS,
                    ((INVENTORY_VED)OwnerForm.EditObject).ID_CONTRACTOR);
            }
            else
            {
                // нет, новый
                mpStorePlaceNew.Guid = Item.ID_STORE_PLACE;
            }

            ucGoscontractForService.Guid = Item.ID_GOSCONTRACT_FOR_SERVICE;
            ucGoscontractForSupply.ValueChanged -= ucGoscontractForSupply_ValueChanged;
            ucGoscontractForSupply.Guid = Item.ID_GOSCONTRACT_FOR_SUPPLY;
            ucGoscontractForSupply.ValueChanged += ucGoscontractForSupply_ValueChanged;

            // The ISG box is read-only and is only displayed here; Control2Object never reads it
            // back.
            nbISG.Value = Item.ISG;

            Price2Control();
        }

        /// <summary>
        /// Locks most fields when the line is tied to a global lot (ID_LOT_GLOBAL set) or the owner
        /// form cannot be modified. State contract selectors depend only on the owner's rights.
        /// </summary>
        private void SetControlsState()
        {
            bool containerEdit = OwnerForm.CanModify;
            bool readonlyControlState = Item.ID_LOT_GLOBAL != Guid.Empty || !containerEdit;

            mpScalingRatio.Enabled = !readonlyControlState;
            mpSupplier.Enabled = !readonlyControlState;
            mpContract.Enabled = !readonlyControlState;

            ucGoscontractForSupply.Enabled = containerEdit;
            // The service contract is only editable once a supply contract is chosen; its
            // selection handler keeps this in step later.
            ucGoscontractForService.Enabled = containerEdit && Item.ID_GOSCONTRACT_FOR_SUPPLY != Guid.Empty;

            tbGTD.Enabled = !readonlyControlState;
            neRegisterPrice.Enabled = !readonlyControlState;
            // Register price and its label are shown only for items flagged IMPORTANT.
            neRegisterPrice.Visible = label17.Visible = Item.IMPORTANT;
            neProducerPrice.Enabled = !readonlyControlState;
            neSupplierAdprice.Enabled = !readonlyControlState;
            neSupplierPrice.Enabled = !readonlyControlState;
            neSupplierVatPerUnit.Enabled = !readonlyControlState;
            neSupplierPriceVat.Enabled = !readonlyControlState;
            neSupplierVatSum.Enabled = !readonlyControlState;
            neSupplierSumVat.Enabled = !readonlyControlState;
            neRetailAdprice.Enabled = !readonlyControlState;
            neRetailVat.Enabled = !readonlyControlState;
            neSupplierVat.Enabled = !readonlyControlState;
            // Retail VAT sum, retail sum, actual markup and VAT rate are always computed values
            // and never editable.
            neRetailVatSum.Enabled = false;
            neRetailPriceVat.Enabled = !readonlyControlState;
            neRetailSumVat.Enabled = false;
            neFactAdprice.Enabled = false;
            neVAT.Enabled = false;
            // Quantity is editable only with owner rights and no KIZ codes attached. It also
            // requires one of these: no InventoryVedForm owner, a non-KIZ item, KIZ scanning not
            // required, or a fractional unit. Example: with a KIZ item and scanning required, a
            // scaling ratio of 1/10 keeps the box enabled, while 1/1 disables it.
            neQuantity.Enabled = containerEdit
                && (Item.Kiz.Count == 0)
                && ((_inventoryVedForm == null)
                    || (!Item.IS_KIZ || !_inventoryVedForm.RequiredScanKiz || Item.NUMERATOR < Item.DENOMINATOR));
            tbIncomingNumber.Enabled = !readonlyControlState;
            tbIncomingBillNumber.Enabled = !readonlyControlState;
            dtpIncominglDate.Enabled = !readonlyControlState;
            dtpIncomingBillDate.Enabled = !readonlyControlState;
            // Both store place controls sit at the same spot; only one is visible, depending on
            // isGardelia.
            mpStorePlace.Visible = isGardelia;
            mpStorePlaceNew.Visible = !isGardelia;
            mpStorePlaceNew.Enabled = !readonlyControlState;

            btOK.Enabled = containerEdit;
        }

        /// <summary>
        /// Returns false and keeps the form open when validation fails; nothing is merged in that
        /// case.
        /// </summary>
        private bool Save()
        {
            Control2Object();

            if (!ValidateItem())
            {
                return false;
            }

            if (_alreadyCounted)
            {
                // Control2Object has just put the newly entered quantity into Item, so this adds
                // the earlier count. The row is then recounted for the total.
                Item.QUANTITY += _originalItem.QUANTITY;
                _calculateCallback(Item, null, 0, false, true);
            }

            return true;
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // A failed Save has already shown its message and focused the bad control.
            if (!Save())
            {
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Uses the same read-only rule as SetControlsState, then opens the series editor on Item
        /// for this sheet and goods.
        /// </summary>
        private void btSeries_Click(object sender, EventArgs e)
        {
            bool containerEdit = OwnerForm.CanModify;
            bool readonlyControlState = Item.ID_LOT_GLOBAL != Guid.Empty || !containerEdit;

            var inventoryVed = (INVENTORY_VED)OwnerForm.EditObject;

            var seriesController = new SeriesController(inventoryVed.ID_INVENTORY_VED_GLOBAL, readonlyControlState, Item.ID_GOODS);
            seriesController.EditDialog(Item);
        }

        /// <summary>
        /// Opens the registration certificate editor on Item, read-only under the same rule.
        /// </summary>
        private void btRegCert_Click(object sender, EventArgs e)
        {
            bool containerEdit = OwnerForm.CanModify;
            bool readonlyControlState = Item.ID_LOT_GLOBAL != Guid.Empty || !containerEdit;

            var regCertController = new RegCertController(readonlyControlState);
            regCertController.EditDialog(Item);
        }

        /// <summary>
        /// Метод вызывается при потере фокуса полями Кол-во, Цена производителя, Опт.надбавка,
        /// Цена поставщика, НДС поставщика, Цена розничная, Цена розничная с НДС, Ставка НДС розничная,
        /// Цена с НДС поставщика
        /// </summary>
        private void PriceValidated(object sender, EventArgs e)
        {
            // Handlers that pass a non-numeric sender end here. The register price box is excluded
            // because it writes Item.REGISTER_PRICE in its own ValueChanged handler, and
            // GetEntryName has no entry for it.
            ralraRexNumericBox control = sender as ralraRexNumericBox;
            if (control == null || ReferenceEquals(control, neRegisterPrice))
            {
                return;
            }
            // No change since Enter means no recalculation.
            if (control.Value == _oldValue)
            {
                return;
            }

            // The retail markup may be recomputed only if one is already set or it is the field
            // being edited. Editing the retail price with VAT asks the callback to keep the retail
            // VAT sum.
            bool allowChangeOpt = neRetailAdprice.Value > 0 || sender == neRetailAdprice;
            bool preserveRetailVatSum = (sender == neRetailPriceVat);

            // All boxes are copied first so the callback works from the current screen values, not
            // only the edited one.
            Control2Price();

            //  Пересчитываем цены и суммы
            string entryName = GetEntryName(control);
            _calculateCallback(Item, entryName, control.Value, allowChangeOpt, preserveRetailVatSum);

            // Shows the recalculated prices and sums.
            Price2Control();
        }

        /// <summary>
        /// читает введённые вами цены из контроллов в Item
        /// </summary>
        private void Control2Price()
        {
            // Reads quantity and the editable prices. The supplier and retail VAT rates go to
            // VAT_SUP and VAT_SAL.
            Item.QUANTITY = neQuantity.Value;
            Item.PRICE_PROD = neProducerPrice.Value;
            Item.SUP_ADPRICE = neSupplierAdprice.Value;
            Item.PRICE_SUP = neSupplierPrice.Value;
            Item.SUP_VAT_PER_UNIT = neSupplierVatPerUnit.Value;
            Item.SUP_PRICE_VAT = neSupplierPriceVat.Value;
            Item.SUP_VAT_SUM = neSupplierVatSum.Value;
            Item.SUP_SUM_VAT = neSupplierSumVat.Value;
            Item.RETAIL_ADPRICE = neRetailAdprice.Value;
            Item.RETAIL_VAT_SUM = neRetailVatSum.Value;
            Item.RETAIL_PRICE_VAT = neRetailPriceVat.Value;
            Item.RETAIL_SUM_VAT = neRetailSumVat.Value;
            Item.FACT_ADPRICE = neFactAdprice.Value;
            Item.VAT_SUP = neSupplierVat.Value;
            Item.VAT_SAL = neRetailVat.Value;
        }


        /// <summary>
        /// сохраняет цены из Item в контроллы
        /// </summary>
        private void Price2Control()
        {
            // neRetailVat is assigned twice below; the later value, VAT_SAL, is what stays
            // displayed and what Control2Price reads back.
            neQuantity.Value = Item.QUANTITY;
            neProducerPrice.Value = Item.PRICE_PROD;
            neSupplierAdprice.Value = Item.SUP_ADPRICE;
            neSupplierPrice.Value = Item.PRICE_SUP;
            neSupplierVatPerUnit.Value = Item.SUP_VAT_PER_UNIT;
            neSupplierPriceVat.Value = Item.SUP_PRICE_VAT;
            neSupplierVatSum.Value = Item.SUP_VAT_SUM;
            neSupplierSumVat.Value = Item.SUP_SUM_VAT;
            neRetailAdprice.Value = Item.RETAIL_ADPRICE;
            neRetailVatSum.Value = Item.RETAIL_VAT_SUM;
            neRetailPriceVat.Value = Item.RETAIL_PRICE_VAT;
            neRetailSumVat.Value = Item.RETAIL_SUM_VAT;
            // Detached so that showing the stored register price does not run its handler and
            // reset _oldValue.
            neRegisterPrice.ValueChanged -= neRegisterPrice_ValueChanged;
            neRegisterPrice.Value = Item.REGISTER_PRICE;
            neRegisterPrice.ValueChanged += neRegisterPrice_ValueChanged;
            neFactAdprice.Value = Item.FACT_ADPRICE;
            neRetailVat.Value = Item.RETAIL_VAT_PER_UNIT;
            neVAT.Value = Item.VAT;
            // Supplier sum without VAT is derived here: for example, a sum with VAT of 1100 and a
            // VAT sum of 100 shows 1000.
            neSupSum.Value = Item.SUP_SUM_VAT - Item.SUP_VAT_SUM;
            neSupVatSum.Value = Item.SUP_VAT_SUM;
            neSupSumVat.Value = Item.SUP_SUM_VAT;
            neRetSum.Value = Item.RETAIL_SUM;
            neSupplierVat.Value = Item.VAT_SUP;
            neRetailVat.Value = Item.VAT_SAL;
        }

        /// <summary>
        /// Сохранение текущего значения
        /// </summary>
        private void price_enter(object sender, EventArgs e)
        {
            // Every box wired to this handler is a ralraRexNumericBox.
            ralraRexNumericBox control = sender as ralraRexNumericBox;
            _oldValue = control.Value;
        }

        /// <summary>
        /// Сброс сохранённого значения при нажатии на кнопку
        /// (используется, чтобы отличить нажатие на OK от потери фокуса)
        /// </summary>
        private void numericBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Runs only when the key was already marked handled before this handler. The next
            // Validated then recalculates even if the value equals the one recorded on Enter.
            if (e.Handled)
            {
                this._oldValue = -999;
            }
        }

        /// <summary>
        /// Изменение коэффициента
        /// </summary>
        private void mpScalingRatio_ValueChanged(object sender, EventArgs e)
        {
            // Without a chosen ratio, numerator and denominator fall back to 1, meaning whole
            // units.
            Item.ID_SCALING_RATIO = mpScalingRatio.Id;
            Item.NUMERATOR = (mpScalingRatio.ScalingRatio == null) ? 1 : mpScalingRatio.ScalingRatio.NUMERATOR;
            Item.DENOMINATOR = (mpScalingRatio.ScalingRatio == null) ? 1 : mpScalingRatio.ScalingRatio.DENOMINATOR;

            _oldValue = -999;   // для сохранения последнего откорректированного пользователем поля
            PriceValidated(sender, e);
        }

        /// <summary>
        /// Выбран поставщик
        /// </summary>
        private void mpSupplier_ValueChanged(object sender, EventArgs e)
        {
            // The supplier id is stored at once, before OK.
            Item.ID_SUPPLIER = mpSupplier.Id;
            _oldValue = -999;   // для сохранения последнего откорректированного пользователем поля
            PriceValidated(sender, e);
        }

        #region Загрузка формы

        /// <summary>
        /// Загрузка формы
        /// </summary>
        private void InventoryVedItemForm_Load(object sender, EventArgs e)
        {
            // Decides which store place control is used; SetControlsState and Control2Object read
            // this flag.
            isGardelia = LicenseChecker.TryModuleLicensed(LicensedModules.Kiz);

            if (!DesignMode)
            {
                // Tab order is applied outside design mode.
                TabOrderManager tabOrderManager = new TabOrderManager(this);
                tabOrderManager.Apply();
            }
        }  

        #endregion // Загрузка формы

        #region GTD AutoComplete

        /// <summary>
        /// Supplies GTD suggestions for the typed key and the current goods. It requires the owner
        /// to be an InventoryVedForm; any other owner type makes the cast throw.
        /// </summary>
        private IEnumerable<string> OnSearchCert(object sender, string key)
        {
            return ((InventoryVedForm)OwnerForm).SuggestGtd(key, Item.ID_GOODS);
        }

        #endregion GTD AutoComplete

        /// <summary>
        /// Restricts the units offered by the ratio picker to the current goods.
        /// </summary>
        private void mpScalingRatio_BeforePluginShow(object sender, ScalingRatioCancelEventArgs e)
        {
            e.IdGoods = Item.ID_GOODS;
        }

        /// <summary>
        /// Writes the register price straight into Item, because PriceValidated ignores this box.
        /// </summary>
        private void neRegisterPrice_ValueChanged(object sender, EventArgs e)
        {
            Item.REGISTER_PRICE = neRegisterPrice.Value;
            _oldValue = -999;   // для сохранения последнего откорректированного пользователем поля
        }

        /// <summary>
        /// Bound again in Object2Control after loading, so only user changes reach this handler.
        /// </summary>
        private void dtpIncomingBillDate_ValueChanged(object sender, EventArgs e)
        {
            Item.INCOMING_BILL_DATE = dtpIncomingBillDate.Value ?? DateTime.MinValue;
        }

        /// <summary>
        /// Looks up the supplier price with VAT for the chosen contract and goods. A result of 0
        /// leaves the prices untouched. Otherwise the value is put into the supplier price with VAT
        /// box and recalculated as if the user had typed it there.
        /// </summary>
        private void mpContract_ValueChanged(object sender, EventArgs e)
        {
            Item.ID_CONTRACT = mpContract.Guid;
            decimal priceVat = new INVENTORY_VED_ITEM_BL().GetSupplierPriceVat(Item.ID_CONTRACT, Item.ID_GOODS);
            if (priceVat == 0)
                return;
            neSupplierPriceVat.Value = priceVat;
            _oldValue = -999; // для сохранения последнего откорректированного пользователем поля
            PriceValidated(neSupplierPriceVat, e);
        }

        /// <summary>
        /// Maps each price box wired to PriceValidated to the entry name given to the callback;
        /// every such box except the register price has an entry. Any other box throws.
        /// </summary>
        private string GetEntryName(ralraRexNumericBox numericBox)
        {
            if (ReferenceEquals(numericBox, neQuantity))
            {
                return "КВ";
            }
            else if (ReferenceEquals(numericBox, neProducerPrice))
            {
                return "ЦИ";
            }
            else if (ReferenceEquals(numericBox, neSupplierAdprice))
            {
                return "ПРНацОпт";
            }
            else if (ReferenceEquals(numericBox, neRetailVat))
            {
                return "СтНДСРозн";
            }
            else if (ReferenceEquals(numericBox, neSupplierPrice))
            {
                return "ЦПбезНДС";
            }
            else if (ReferenceEquals(numericBox, neSupplierVatPerUnit))
            {
                return "НДСОптЕд";
            }
            else if (ReferenceEquals(numericBox, neSupplierPriceVat))
            {
                return "ЦПсНДС";
            }
            else if (ReferenceEquals(numericBox, neSupplierVatSum))
            {
                return "НДСОпт";
            }
            else if (ReferenceEquals(numericBox, neSupplierSumVat))
            {
                return "СПсНДС";
            }
            else if (ReferenceEquals(numericBox, neRetailAdprice))
            {
                return "ПРНац";
            }
            else if (ReferenceEquals(numericBox, neRetailPriceVat))
            {
                return "ЦРсНДС";
            }
            else
                if (ReferenceEquals(numericBox, neSupplierVat))
                {
                    return "СтНДСОпт";
                }

            throw new InvalidOperationException("Can't select PricingEntry");
        }

        /// <summary>
        /// Limits the supply contracts offered to those for the current goods.
        /// </summary>
        private void ucGoscontractForSupply_BeforePluginShow( object sender, GosContractsBeforePluginShowCancelEventArgs e ) {
            e.RequiredIdGoods = this.Item.ID_GOODS;
        }

        /// <summary>
        /// Any change of supply contract clears the service contract and enables it only when a
        /// supply contract remains.
        /// </summary>
        private void ucGoscontractForSupply_ValueChanged( object sender, EventArgs e ) {
            this.ucGoscontractForService.Enabled = this.ucGoscontractForSupply.Guid != Guid.Empty;
            this.ucGoscontractForService.Guid = Guid.Empty;
        }

        /// <summary>
        /// Service contracts offered depend on the goods and on the chosen supply contract.
        /// </summary>
        private void ucGoscontractForService_BeforePluginShow( object sender, GosContractsServiceBeforePluginShowCancelEventArgs e ) {
            e.IdGoods = Item.ID_GOODS;
            e.IdGosContract = this.ucGoscontractForSupply.Guid;
        }

        /// <summary>
        /// Checks apply only when the store is a preferential one; other stores always pass. The
        /// first failed check shows its message, focuses the related control and returns false, so
        /// later checks do not run.
        /// </summary>
        private bool ValidateItem() {
            var bl = new INVENTORY_VED_ITEM_BL();
            if (bl.IsLgotaStore(Item.ID_STORE)) {
                if (this.ucGoscontractForSupply.Guid == Guid.Empty) {
                    MessageBoxEx.ShowExc("Для льготного склада не заполнен ГК");
                    ucGoscontractForSupply.Select();
                    return false;
                }
                if (!this.ucGoscontractForSupply.Contract.IS_LGOTA) {
                    MessageBoxEx.ShowExc("Выбранный ГК не является льготным");
                    ucGoscontractForSupply.Select();
                    return false;
                }
                // The goods rows of the contract that match this item; they are reused below for
                // the service contract check.
                var goods = this.ucGoscontractForSupply.Contract.Goods.Where(item => item.ID_GOODS == this.Item.ID_GOODS);
                if (!goods.Any()) {
                    MessageBoxEx.ShowExc("Выбранный ГК не имеет в спецификации указанного товара");
                    ucGoscontractForSupply.Select();
                    return false;
                }
                // A missing service contract is an error only if the service check reports one for
                // at least one matching goods row.
                if (this.ucGoscontractForService.Guid == Guid.Empty) {
                    bool goscontractForServiceExists = false;
                    foreach (var goods_ in goods) {
                        if (bl.ExistGosContractForService(goods_.ID_GOS_CONTRACT_GOODS)) {
                            goscontractForServiceExists = true;
                            break;
                        }
                    }
                    if (goscontractForServiceExists) {
                        MessageBoxEx.ShowExc("Отсутствует ГК на услугу для указанного товара");
                        ucGoscontractForService.Select();
                        return false;
                    }
                }
                if (String.IsNullOrEmpty(this.Item.SERIES_NUMBER)) {
                    MessageBoxEx.ShowExc("Не заполнена серия.");
                    btSeries.Select();
                    return false;
                }
                // An unset best-before date, default(DateTime), counts as missing.
                if (this.Item.SERIES_BEST_BEFORE == default(DateTime)) {
                    MessageBoxEx.ShowExc("Не указан срок годности.");
                    btSeries.Select();
                    return false;
                }
            }
            return true;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer component container; Dispose releases it only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ralraRexLabel labelScalingRatio;
        /// <summary>
        /// ControlName attributes attach a display name to the control; the second argument, when
        /// present, is false on groups and read-only sums and true on the cancel button.
        /// </summary>
        [ControlName("Текст 'Количество'")]
        private ralraRexNumericBox neQuantity;
        private ralraRexLabel labelQty;
        private System.Windows.Forms.Label labelGoods;
        [ControlName("Кнопка 'Отмена'", true)]
        private System.Windows.Forms.Button btCancel;
        [ControlName("Текст 'группа0'", false)]
        private System.Windows.Forms.GroupBox groupEmpty;
        [ControlName("Кнопка 'Рег.сертификаты'")]
        private System.Windows.Forms.Button btRegCert;
        private System.Windows.Forms.Label label4;
        [ControlName("Текст 'ШК'", false)]
        private System.Windows.Forms.TextBox tbBarcodeProducer;
        [ControlName("Кнопка 'Серия'")]
        private System.Windows.Forms.Button btSeries;
        [ControlName("Кнопка 'ОК'")]
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        [ControlName("Текст 'Реестровая цена'")]
        public ralraRexNumericBox neRegisterPrice;
        [ControlName("Текст 'Фактическая наценка'")]
        public ralraRexNumericBox neFactAdprice;
        [ControlName("Текст 'Наценка,%'")]
        public ralraRexNumericBox neRetailAdprice;
        private System.Windows.Forms.Label label19;
        [ControlName("Текст 'НДС розн.'")]
        public ralraRexNumericBox neRetailVat;
        [ControlName("Текст 'Сумма НДС розн.'")]
        public ralraRexNumericBox neRetailVatSum;
        [ControlName("Текст 'Цена розн. с НДС'")]
        public ralraRexNumericBox neRetailPriceVat;
        [ControlName("Текст 'Сумма розн. с НДС'")]
        public ralraRexNumericBox neRetailSumVat;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        [ControlName("Текст 'Цена проирзводителя'")]
        public ralraRexNumericBox neProducerPrice;
        [ControlName("Текст 'Оптовая надбавка'")]
        public ralraRexNumericBox neSupplierAdprice;
        [ControlName("Текст 'Цена поставщика'")]
        public ralraRexNumericBox neSupplierPrice;
        [ControlName("Текст 'НДС поставщика'")]
        public ralraRexNumericBox neSupplierVatPerUnit;
        [ControlName("Текст 'Цена поставщика с НДС'")]
        public ralraRexNumericBox neSupplierPriceVat;
        [ControlName("Текст 'Сумма пост.с НДС'")]
        public ralraRexNumericBox neSupplierSumVat;
        [ControlName("Текст 'Сумма НДС пост.'")]
        public ralraRexNumericBox neSupplierVatSum;
        [ControlName("Текст 'группа4'", false)]
        private System.Windows.Forms.GroupBox groupBox4;
        private ralraRexLabel ralraRexLabel1;
        [ControlName("Текст 'группа5'", false)]
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        [ControlName("Текст 'Накладная'")]
        private System.Windows.Forms.TextBox tbIncomingNumber;
        [ControlName("Текст 'Счет-фактура'")]
        private System.Windows.Forms.TextBox tbIncomingBillNumber;
        [ControlName("Текст 'Дата накладной'")]
        private ralraRexDateTimePicker dtpIncominglDate;
        [ControlName("Текст 'Дата СФ'")]
        private ralraRexDateTimePicker dtpIncomingBillDate;
        [ControlName("Текст 'группа6'", false)]
        private System.Windows.Forms.GroupBox groupBox6;
        [ControlName("Выбор 'Единица измерения'")]
        private ucScalingRatioSelect mpScalingRatio;
        [ControlName("Выбор 'Поставщик'")]
        private MetaPluginDictionarySelectControl mpSupplier;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label33;
        [ControlName("Текст 'Ставка НДС'")]
        public ralraRexNumericBox neVAT;
        private ralraRexLabel ralraRexLabel8;
        [ControlName("Выбор 'Место хранения'")]
        private ucStorePlaceView mpStorePlace;
        private System.Windows.Forms.Label label34;
        [ControlName("Текст 'Сумма поставщика без НДС'", false)]
        public ralraRexNumericBox neSupSum;
        private System.Windows.Forms.Label label35;
        [ControlName("Текст 'Сумма НДС поставщика'", false)]
        public ralraRexNumericBox neSupVatSum;
        private System.Windows.Forms.Label label36;
        [ControlName("Текст 'Сумма поставщика с НДС'", false)]
        public ralraRexNumericBox neSupSumVat;
        private System.Windows.Forms.Label label37;
        [ControlName("Текст 'Сумма розн. без НДС'", false)]
        public ralraRexNumericBox neRetSum;
        /// <summary>
        /// Gets its suggestion list from OnSearchCert through its Search event.
        /// </summary>
        private CustomAutoCompleteTextBox tbGTD;
        /// <summary>
        /// Shown only in EditCounted mode, with the earlier counted quantity.
        /// </summary>
        private System.Windows.Forms.Label lAlreadyCounted;
        private System.Windows.Forms.Label label1;
        public ralraRexNumericBox nbISG;
        /// <summary>
        /// Store place selector used when isGardelia is false; its Guid is stored as
        /// ID_STORE_PLACE.
        /// </summary>
        private StorePlaceSelect mpStorePlaceNew;
        private System.Windows.Forms.Label contractLabel;
        private MetaPluginDictionarySelectControl mpContract;
        public ralraRexNumericBox neSupplierVat;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label goscontractForServiceLabel;
        private System.Windows.Forms.Label goscontractForSupplyLabel;
        /// <summary>
        /// Starts disabled and becomes editable once a supply contract is chosen.
        /// </summary>
        private ucGosContractService ucGoscontractForService;
        /// <summary>
        /// A change here runs ucGoscontractForSupply_ValueChanged, which resets the service
        /// contract.
        /// </summary>
        private ucGosContract ucGoscontractForSupply;

        /// <summary>
        /// Builds the layout. Each editable price box shares the same three handlers: Enter records
        /// the value, KeyPress can reset it, and Validated recalculates. Computed sums are created
        /// disabled, and KeyPreview lets the form see keys first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelQty = new ralraRexLabel(this.components);
            this.labelGoods = new System.Windows.Forms.Label();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.groupEmpty = new System.Windows.Forms.GroupBox();
            this.labelScalingRatio = new ralraRexLabel(this.components);
            this.neQuantity = new ralraRexNumericBox();
            this.btRegCert = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.tbBarcodeProducer = new System.Windows.Forms.TextBox();
            this.btSeries = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.neRegisterPrice = new ralraRexNumericBox();
            this.neFactAdprice = new ralraRexNumericBox();
            this.neRetailAdprice = new ralraRexNumericBox();
            this.label19 = new System.Windows.Forms.Label();
            this.neRetailVat = new ralraRexNumericBox();
            this.neRetailVatSum = new ralraRexNumericBox();
            this.neRetailPriceVat = new ralraRexNumericBox();
            this.neRetailSumVat = new ralraRexNumericBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.neProducerPrice = new ralraRexNumericBox();
            this.neSupplierAdprice = new ralraRexNumericBox();
            this.neSupplierPrice = new ralraRexNumericBox();
            this.neSupplierVatPerUnit = new ralraRexNumericBox();
            this.neSupplierPriceVat = new ralraRexNumericBox();
            this.neSupplierSumVat = new ralraRexNumericBox();
            this.neSupplierVatSum = new ralraRexNumericBox();
            this.label37 = new System.Windows.Forms.Label();
            this.neRetSum = new ralraRexNumericBox();
            this.label36 = new System.Windows.Forms.Label();
            this.neSupSumVat = new ralraRexNumericBox();
            this.label35 = new System.Windows.Forms.Label();
            this.neSupVatSum = new ralraRexNumericBox();
            this.label34 = new System.Windows.Forms.Label();
            this.neSupSum = new ralraRexNumericBox();
            this.ralraRexLabel8 = new ralraRexLabel(this.components);
            this.neVAT = new ralraRexNumericBox();
            this.mpStorePlace = new ucStorePlaceView();
            this.label33 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ralraRexLabel1 = new ralraRexLabel(this.components);
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.tbIncomingNumber = new System.Windows.Forms.TextBox();
            this.tbIncomingBillNumber = new System.Windows.Forms.TextBox();
            this.dtpIncominglDate = new ralraRexDateTimePicker();
            this.dtpIncomingBillDate = new ralraRexDateTimePicker();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.mpScalingRatio = new ucScalingRatioSelect();
            this.mpSupplier = new MetaPluginDictionarySelectControl();
            this.label12 = new System.Windows.Forms.Label();
            this.tbGTD = new CustomAutoCompleteTextBox();
            this.lAlreadyCounted = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.nbISG = new ralraRexNumericBox();
            this.mpStorePlaceNew = new StorePlaceSelect();
            this.contractLabel = new System.Windows.Forms.Label();
            this.mpContract = new MetaPluginDictionarySelectControl();
            this.neSupplierVat = new ralraRexNumericBox();
            this.label2 = new System.Windows.Forms.Label();
            this.goscontractForServiceLabel = new System.Windows.Forms.Label();
            this.goscontractForSupplyLabel = new System.Windows.Forms.Label();
            this.ucGoscontractForService = new ucGosContractService();
            this.ucGoscontractForSupply = new ucGosContract();
            this.SuspendLayout();
            // 
            // labelQty
            // 
            this.labelQty.AutoSize = true;
            this.labelQty.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelQty.Location = new System.Drawing.Point(14, 205);
            this.labelQty.Name = "labelQty";
            this.labelQty.Size = new System.Drawing.Size(51, 13);
            this.labelQty.TabIndex = 19;
            this.labelQty.Text = "Кол-во:";
            // 
            // labelGoods
            // 
            this.labelGoods.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelGoods.Location = new System.Drawing.Point(3, 4);
            this.labelGoods.Name = "labelGoods";
            this.labelGoods.Size = new System.Drawing.Size(730, 69);
            this.labelGoods.TabIndex = 0;
            this.labelGoods.Text = "Анальгин фторурацил 50 мг №28 (Нижфарм)";
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.Location = new System.Drawing.Point(570, 489);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(87, 24);
            this.btOK.TabIndex = 69;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(659, 489);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 24);
            this.btCancel.TabIndex = 70;
            this.btCancel.Text = "Отмена";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // groupEmpty
            // 
            this.groupEmpty.Location = new System.Drawing.Point(7, 181);
            this.groupEmpty.Name = "groupEmpty";
            this.groupEmpty.Size = new System.Drawing.Size(715, 7);
            this.groupEmpty.TabIndex = 18;
            this.groupEmpty.TabStop = false;
            // 
            // labelScalingRatio
            // 
            this.labelScalingRatio.AutoSize = true;
            this.labelScalingRatio.Location = new System.Drawing.Point(179, 205);
            this.labelScalingRatio.Name = "labelScalingRatio";
            this.labelScalingRatio.Size = new System.Drawing.Size(52, 13);
            this.labelScalingRatio.TabIndex = 21;
            this.labelScalingRatio.Text = "Ед. изм.:";
            // 
            // neQuantity
            // 
            this.neQuantity.BackColor = System.Drawing.SystemColors.Window;
            this.neQuantity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neQuantity.DecimalPlaces = 0;
            this.neQuantity.DecimalSeparator = ',';
            this.neQuantity.Location = new System.Drawing.Point(72, 201);
            this.neQuantity.MaxLength = 18;
            this.neQuantity.Name = "neQuantity";
            this.neQuantity.Nullable = false;
            this.neQuantity.Positive = true;
            this.neQuantity.Size = new System.Drawing.Size(67, 20);
            this.neQuantity.TabIndex = 20;
            this.neQuantity.Text = "0";
            this.neQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neQuantity.ThousandSeparator = ' ';
            this.neQuantity.TypingMode = default(TypingMode);
            this.neQuantity.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.neQuantity.Enter += new System.EventHandler(this.price_enter);
            this.neQuantity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neQuantity.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // btRegCert
            // 
            this.btRegCert.Location = new System.Drawing.Point(139, 441);
            this.btRegCert.Name = "btRegCert";
            this.btRegCert.Size = new System.Drawing.Size(75, 23);
            this.btRegCert.TabIndex = 66;
            this.btRegCert.Text = "Рег.серт.";
            this.btRegCert.UseVisualStyleBackColor = true;
            this.btRegCert.Click += new System.EventHandler(this.btRegCert_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(444, 444);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(139, 13);
            this.label4.TabIndex = 67;
            this.label4.Text = "Штрихкод производителя:";
            this.label4.Visible = false;
            // 
            // tbBarcodeProducer
            // 
            this.tbBarcodeProducer.Location = new System.Drawing.Point(585, 441);
            this.tbBarcodeProducer.Name = "tbBarcodeProducer";
            this.tbBarcodeProducer.Size = new System.Drawing.Size(150, 20);
            this.tbBarcodeProducer.TabIndex = 68;
            this.tbBarcodeProducer.Visible = false;
            // 
            // btSeries
            // 
            this.btSeries.Location = new System.Drawing.Point(1, 441);
            this.btSeries.Name = "btSeries";
            this.btSeries.Size = new System.Drawing.Size(132, 23);
            this.btSeries.TabIndex = 65;
            this.btSeries.Text = "Серия и сертификаты";
            this.btSeries.UseVisualStyleBackColor = true;
            this.btSeries.Click += new System.EventHandler(this.btSeries_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(448, 365);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(98, 13);
            this.label13.TabIndex = 60;
            this.label13.Text = "Сумма НДС розн:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(545, 287);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(96, 13);
            this.label14.TabIndex = 50;
            this.label14.Text = "Цена розн с НДС";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(547, 365);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(110, 13);
            this.label15.TabIndex = 62;
            this.label15.Text = "Сумма розн. с НДС:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(467, 240);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(70, 13);
            this.label16.TabIndex = 32;
            this.label16.Text = "Факт.нац,%:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(501, 82);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(115, 13);
            this.label17.TabIndex = 3;
            this.label17.Text = "Зарег.цена произ-ля:";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(561, 240);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(61, 13);
            this.label18.TabIndex = 34;
            this.label18.Text = "НДС розн:";
            // 
            // neRegisterPrice
            // 
            this.neRegisterPrice.DecimalPlaces = 2;
            this.neRegisterPrice.DecimalSeparator = ',';
            this.neRegisterPrice.Location = new System.Drawing.Point(622, 79);
            this.neRegisterPrice.MaxLength = 18;
            this.neRegisterPrice.Name = "neRegisterPrice";
            this.neRegisterPrice.Nullable = false;
            this.neRegisterPrice.Positive = true;
            this.neRegisterPrice.Size = new System.Drawing.Size(102, 20);
            this.neRegisterPrice.TabIndex = 4;
            this.neRegisterPrice.Text = "0,00";
            this.neRegisterPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neRegisterPrice.ThousandSeparator = ' ';
            this.neRegisterPrice.TypingMode = default(TypingMode);
            this.neRegisterPrice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.neRegisterPrice.ValueChanged += new System.EventHandler(this.neRegisterPrice_ValueChanged);
            this.neRegisterPrice.Enter += new System.EventHandler(this.price_enter);
            this.neRegisterPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neRegisterPrice.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // neFactAdprice
            // 
            this.neFactAdprice.BackColor = System.Drawing.SystemColors.Control;
            this.neFactAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neFactAdprice.DecimalPlaces = 2;
            this.neFactAdprice.DecimalSeparator = ',';
            this.neFactAdprice.Enabled = false;
            this.neFactAdprice.Location = new System.Drawing.Point(470, 257);
            this.neFactAdprice.MaxLength = 18;
            this.neFactAdprice.Name = "neFactAdprice";
            this.neFactAdprice.Nullable = false;
            this.neFactAdprice.Positive = true;
            this.neFactAdprice.Size = new System.Drawing.Size(84, 20);
            this.neFactAdprice.TabIndex = 33;
            this.neFactAdprice.TabStop = false;
            this.neFactAdprice.Text = "0,00";
            this.neFactAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neFactAdprice.ThousandSeparator = ' ';
            this.neFactAdprice.TypingMode = default(TypingMode);
            this.neFactAdprice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // neRetailAdprice
            // 
            this.neRetailAdprice.BackColor = System.Drawing.SystemColors.Window;
            this.neRetailAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neRetailAdprice.DecimalPlaces = 2;
            this.neRetailAdprice.DecimalSeparator = ',';
            this.neRetailAdprice.Location = new System.Drawing.Point(454, 304);
            this.neRetailAdprice.MaxLength = 18;
            this.neRetailAdprice.Name = "neRetailAdprice";
            this.neRetailAdprice.Nullable = false;
            this.neRetailAdprice.Positive = true;
            this.neRetailAdprice.Size = new System.Drawing.Size(84, 20);
            this.neRetailAdprice.TabIndex = 49;
            this.neRetailAdprice.Text = "0,00";
            this.neRetailAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neRetailAdprice.ThousandSeparator = ' ';
            this.neRetailAdprice.TypingMode = default(TypingMode);
            this.neRetailAdprice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.neRetailAdprice.Enter += new System.EventHandler(this.price_enter);
            this.neRetailAdprice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neRetailAdprice.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(457, 287);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(65, 13);
            this.label19.TabIndex = 48;
            this.label19.Text = "Наценка,%:";
            // 
            // neRetailVat
            // 
            this.neRetailVat.BackColor = System.Drawing.SystemColors.Window;
            this.neRetailVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neRetailVat.DecimalPlaces = 2;
            this.neRetailVat.DecimalSeparator = ',';
            this.neRetailVat.Location = new System.Drawing.Point(559, 257);
            this.neRetailVat.MaxLength = 18;
            this.neRetailVat.Name = "neRetailVat";
            this.neRetailVat.Nullable = false;
            this.neRetailVat.Positive = true;
            this.neRetailVat.Size = new System.Drawing.Size(84, 20);
            this.neRetailVat.TabIndex = 35;
            this.neRetailVat.TabStop = false;
            this.neRetailVat.Text = "0,00";
            this.neRetailVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neRetailVat.ThousandSeparator = ' ';
            this.neRetailVat.TypingMode = default(TypingMode);
            this.neRetailVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.neRetailVat.Enter += new System.EventHandler(this.price_enter);
            this.neRetailVat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neRetailVat.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // neRetailVatSum
            // 
            this.neRetailVatSum.BackColor = System.Drawing.SystemColors.Control;
            this.neRetailVatSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neRetailVatSum.DecimalPlaces = 2;
            this.neRetailVatSum.DecimalSeparator = ',';
            this.neRetailVatSum.Enabled = false;
            this.neRetailVatSum.Location = new System.Drawing.Point(453, 382);
            this.neRetailVatSum.MaxLength = 18;
            this.neRetailVatSum.Name = "neRetailVatSum";
            this.neRetailVatSum.Nullable = false;
            this.neRetailVatSum.Positive = true;
            this.neRetailVatSum.Size = new System.Drawing.Size(87, 20);
            this.neRetailVatSum.TabIndex = 61;
            this.neRetailVatSum.TabStop = false;
            this.neRetailVatSum.Text = "0,00";
            this.neRetailVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neRetailVatSum.ThousandSeparator = ' ';
            this.neRetailVatSum.TypingMode = default(TypingMode);
            this.neRetailVatSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // neRetailPriceVat
            // 
            this.neRetailPriceVat.BackColor = System.Drawing.SystemColors.Window;
            this.neRetailPriceVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neRetailPriceVat.DecimalPlaces = 2;
            this.neRetailPriceVat.DecimalSeparator = ',';
            this.neRetailPriceVat.Location = new System.Drawing.Point(548, 304);
            this.neRetailPriceVat.MaxLength = 18;
            this.neRetailPriceVat.Name = "neRetailPriceVat";
            this.neRetailPriceVat.Nullable = false;
            this.neRetailPriceVat.Positive = true;
            this.neRetailPriceVat.Size = new System.Drawing.Size(93, 20);
            this.neRetailPriceVat.TabIndex = 51;
            this.neRetailPriceVat.Text = "0,00";
            this.neRetailPriceVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neRetailPriceVat.ThousandSeparator = ' ';
            this.neRetailPriceVat.TypingMode = default(TypingMode);
            this.neRetailPriceVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.neRetailPriceVat.Enter += new System.EventHandler(this.price_enter);
            this.neRetailPriceVat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neRetailPriceVat.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // neRetailSumVat
            // 
            this.neRetailSumVat.BackColor = System.Drawing.SystemColors.Control;
            this.neRetailSumVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neRetailSumVat.DecimalPlaces = 2;
            this.neRetailSumVat.DecimalSeparator = ',';
            this.neRetailSumVat.Enabled = false;
            this.neRetailSumVat.Location = new System.Drawing.Point(550, 382);
            this.neRetailSumVat.MaxLength = 18;
            this.neRetailSumVat.Name = "neRetailSumVat";
            this.neRetailSumVat.Nullable = false;
            this.neRetailSumVat.Positive = true;
            this.neRetailSumVat.Size = new System.Drawing.Size(94, 20);
            this.neRetailSumVat.TabIndex = 63;
            this.neRetailSumVat.TabStop = false;
            this.neRetailSumVat.Text = "0,00";
            this.neRetailSumVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neRetailSumVat.ThousandSeparator = ' ';
            this.neRetailSumVat.TypingMode = default(TypingMode);
            this.neRetailSumVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(12, 240);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(84, 13);
            this.label20.TabIndex = 26;
            this.label20.Text = "Цена произ-ля:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(104, 241);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(91, 13);
            this.label21.TabIndex = 28;
            this.label21.Text = "Опт.надбавка,%:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(15, 287);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(62, 13);
            this.label22.TabIndex = 38;
            this.label22.Text = "Цена пост:";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(86, 287);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(63, 13);
            this.label23.TabIndex = 40;
            this.label23.Text = "НДС пост.:";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(155, 287);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(98, 13);
            this.label24.TabIndex = 42;
            this.label24.Text = "Цена пост.с НДС:";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(257, 287);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(97, 13);
            this.label25.TabIndex = 44;
            this.label25.Text = "Сумма НДС пост:";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(360, 287);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(80, 13);
            this.label26.TabIndex = 46;
            this.label26.Text = "Сумма с НДС:";
            // 
            // neProducerPrice
            // 
            this.neProducerPrice.BackColor = System.Drawing.SystemColors.Window;
            this.neProducerPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neProducerPrice.DecimalPlaces = 4;
            this.neProducerPrice.DecimalSeparator = ',';
            this.neProducerPrice.Location = new System.Drawing.Point(14, 257);
            this.neProducerPrice.MaxLength = 18;
            this.neProducerPrice.Name = "neProducerPrice";
            this.neProducerPrice.Nullable = false;
            this.neProducerPrice.Positive = true;
            this.neProducerPrice.Size = new System.Drawing.Size(84, 20);
            this.neProducerPrice.TabIndex = 27;
            this.neProducerPrice.Text = "0,0000";
            this.neProducerPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neProducerPrice.ThousandSeparator = ' ';
            this.neProducerPrice.TypingMode = default(TypingMode);
            this.neProducerPrice.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.neProducerPrice.Enter += new System.EventHandler(this.price_enter);
            this.neProducerPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neProducerPrice.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // neSupplierAdprice
            // 
            this.neSupplierAdprice.BackColor = System.Drawing.SystemColors.Window;
            this.neSupplierAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSupplierAdprice.DecimalPlaces = 2;
            this.neSupplierAdprice.DecimalSeparator = ',';
            this.neSupplierAdprice.Location = new System.Drawing.Point(104, 258);
            this.neSupplierAdprice.MaxLength = 18;
            this.neSupplierAdprice.Name = "neSupplierAdprice";
            this.neSupplierAdprice.Nullable = false;
            this.neSupplierAdprice.Positive = true;
            this.neSupplierAdprice.Size = new System.Drawing.Size(84, 20);
            this.neSupplierAdprice.TabIndex = 29;
            this.neSupplierAdprice.Text = "0,00";
            this.neSupplierAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neSupplierAdprice.ThousandSeparator = ' ';
            this.neSupplierAdprice.TypingMode = default(TypingMode);
            this.neSupplierAdprice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.neSupplierAdprice.Enter += new System.EventHandler(this.price_enter);
            this.neSupplierAdprice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neSupplierAdprice.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // neSupplierPrice
            // 
            this.neSupplierPrice.BackColor = System.Drawing.SystemColors.Window;
            this.neSupplierPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSupplierPrice.DecimalPlaces = 4;
            this.neSupplierPrice.DecimalSeparator = ',';
            this.neSupplierPrice.Location = new System.Drawing.Point(18, 304);
            this.neSupplierPrice.MaxLength = 18;
            this.neSupplierPrice.Name = "neSupplierPrice";
            this.neSupplierPrice.Nullable = false;
            this.neSupplierPrice.Positive = true;
            this.neSupplierPrice.Size = new System.Drawing.Size(62, 20);
            this.neSupplierPrice.TabIndex = 39;
            this.neSupplierPrice.TabStop = false;
            this.neSupplierPrice.Text = "0,0000";
            this.neSupplierPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neSupplierPrice.ThousandSeparator = ' ';
            this.neSupplierPrice.TypingMode = default(TypingMode);
            this.neSupplierPrice.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.neSupplierPrice.Enter += new System.EventHandler(this.price_enter);
            this.neSupplierPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neSupplierPrice.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // neSupplierVatPerUnit
            // 
            this.neSupplierVatPerUnit.BackColor = System.Drawing.SystemColors.Window;
            this.neSupplierVatPerUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSupplierVatPerUnit.DecimalPlaces = 4;
            this.neSupplierVatPerUnit.DecimalSeparator = ',';
            this.neSupplierVatPerUnit.Location = new System.Drawing.Point(89, 304);
            this.neSupplierVatPerUnit.MaxLength = 18;
            this.neSupplierVatPerUnit.Name = "neSupplierVatPerUnit";
            this.neSupplierVatPerUnit.Nullable = false;
            this.neSupplierVatPerUnit.Positive = true;
            this.neSupplierVatPerUnit.Size = new System.Drawing.Size(60, 20);
            this.neSupplierVatPerUnit.TabIndex = 41;
            this.neSupplierVatPerUnit.Text = "0,0000";
            this.neSupplierVatPerUnit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neSupplierVatPerUnit.ThousandSeparator = ' ';
            this.neSupplierVatPerUnit.TypingMode = default(TypingMode);
            this.neSupplierVatPerUnit.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.neSupplierVatPerUnit.Enter += new System.EventHandler(this.price_enter);
            this.neSupplierVatPerUnit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neSupplierVatPerUnit.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // neSupplierPriceVat
            // 
            this.neSupplierPriceVat.BackColor = System.Drawing.SystemColors.Window;
            this.neSupplierPriceVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSupplierPriceVat.DecimalPlaces = 4;
            this.neSupplierPriceVat.DecimalSeparator = ',';
            this.neSupplierPriceVat.Location = new System.Drawing.Point(157, 304);
            this.neSupplierPriceVat.MaxLength = 18;
            this.neSupplierPriceVat.Name = "neSupplierPriceVat";
            this.neSupplierPriceVat.Nullable = false;
            this.neSupplierPriceVat.Positive = true;
            this.neSupplierPriceVat.Size = new System.Drawing.Size(94, 20);
            this.neSupplierPriceVat.TabIndex = 43;
            this.neSupplierPriceVat.Text = "0,0000";
            this.neSupplierPriceVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neSupplierPriceVat.ThousandSeparator = ' ';
            this.neSupplierPriceVat.TypingMode = default(TypingMode);
            this.neSupplierPriceVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.neSupplierPriceVat.Enter += new System.EventHandler(this.price_enter);
            this.neSupplierPriceVat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neSupplierPriceVat.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // neSupplierSumVat
            // 
            this.neSupplierSumVat.BackColor = System.Drawing.SystemColors.Window;
            this.neSupplierSumVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSupplierSumVat.DecimalPlaces = 2;
            this.neSupplierSumVat.DecimalSeparator = ',';
            this.neSupplierSumVat.Location = new System.Drawing.Point(362, 304);
            this.neSupplierSumVat.MaxLength = 18;
            this.neSupplierSumVat.Name = "neSupplierSumVat";
            this.neSupplierSumVat.Nullable = false;
            this.neSupplierSumVat.Positive = true;
            this.neSupplierSumVat.Size = new System.Drawing.Size(78, 20);
            this.neSupplierSumVat.TabIndex = 47;
            this.neSupplierSumVat.Text = "0,00";
            this.neSupplierSumVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neSupplierSumVat.ThousandSeparator = ' ';
            this.neSupplierSumVat.TypingMode = default(TypingMode);
            this.neSupplierSumVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.neSupplierSumVat.Enter += new System.EventHandler(this.price_enter);
            this.neSupplierSumVat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neSupplierSumVat.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // neSupplierVatSum
            // 
            this.neSupplierVatSum.BackColor = System.Drawing.SystemColors.Window;
            this.neSupplierVatSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSupplierVatSum.DecimalPlaces = 2;
            this.neSupplierVatSum.DecimalSeparator = ',';
            this.neSupplierVatSum.Location = new System.Drawing.Point(259, 304);
            this.neSupplierVatSum.MaxLength = 18;
            this.neSupplierVatSum.Name = "neSupplierVatSum";
            this.neSupplierVatSum.Nullable = false;
            this.neSupplierVatSum.Positive = true;
            this.neSupplierVatSum.Size = new System.Drawing.Size(84, 20);
            this.neSupplierVatSum.TabIndex = 45;
            this.neSupplierVatSum.Text = "0,00";
            this.neSupplierVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neSupplierVatSum.ThousandSeparator = ' ';
            this.neSupplierVatSum.TypingMode = default(TypingMode);
            this.neSupplierVatSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.neSupplierVatSum.Enter += new System.EventHandler(this.price_enter);
            this.neSupplierVatSum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neSupplierVatSum.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(332, 365);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(109, 13);
            this.label37.TabIndex = 58;
            this.label37.Text = "Сумма розн.б/НДС:";
            // 
            // neRetSum
            // 
            this.neRetSum.BackColor = System.Drawing.SystemColors.Control;
            this.neRetSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neRetSum.DecimalPlaces = 2;
            this.neRetSum.DecimalSeparator = ',';
            this.neRetSum.Enabled = false;
            this.neRetSum.Location = new System.Drawing.Point(337, 382);
            this.neRetSum.MaxLength = 18;
            this.neRetSum.Name = "neRetSum";
            this.neRetSum.Nullable = false;
            this.neRetSum.Positive = true;
            this.neRetSum.Size = new System.Drawing.Size(103, 20);
            this.neRetSum.TabIndex = 59;
            this.neRetSum.TabStop = false;
            this.neRetSum.Text = "0,00";
            this.neRetSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neRetSum.ThousandSeparator = ' ';
            this.neRetSum.TypingMode = default(TypingMode);
            this.neRetSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(196, 365);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(106, 13);
            this.label36.TabIndex = 56;
            this.label36.Text = "Сумма пост с НДС:";
            // 
            // neSupSumVat
            // 
            this.neSupSumVat.BackColor = System.Drawing.SystemColors.Control;
            this.neSupSumVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSupSumVat.DecimalPlaces = 2;
            this.neSupSumVat.DecimalSeparator = ',';
            this.neSupSumVat.Enabled = false;
            this.neSupSumVat.Location = new System.Drawing.Point(201, 382);
            this.neSupSumVat.MaxLength = 18;
            this.neSupSumVat.Name = "neSupSumVat";
            this.neSupSumVat.Nullable = false;
            this.neSupSumVat.Positive = true;
            this.neSupSumVat.Size = new System.Drawing.Size(100, 20);
            this.neSupSumVat.TabIndex = 57;
            this.neSupSumVat.TabStop = false;
            this.neSupSumVat.Text = "0,00";
            this.neSupSumVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neSupSumVat.ThousandSeparator = ' ';
            this.neSupSumVat.TypingMode = default(TypingMode);
            this.neSupSumVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(124, 365);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(71, 13);
            this.label35.TabIndex = 54;
            this.label35.Text = "Сумма НДС:";
            // 
            // neSupVatSum
            // 
            this.neSupVatSum.BackColor = System.Drawing.SystemColors.Control;
            this.neSupVatSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSupVatSum.DecimalPlaces = 2;
            this.neSupVatSum.DecimalSeparator = ',';
            this.neSupVatSum.Enabled = false;
            this.neSupVatSum.Location = new System.Drawing.Point(129, 382);
            this.neSupVatSum.MaxLength = 18;
            this.neSupVatSum.Name = "neSupVatSum";
            this.neSupVatSum.Nullable = false;
            this.neSupVatSum.Positive = true;
            this.neSupVatSum.Size = new System.Drawing.Size(66, 20);
            this.neSupVatSum.TabIndex = 55;
            this.neSupVatSum.TabStop = false;
            this.neSupVatSum.Text = "0,00";
            this.neSupVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neSupVatSum.ThousandSeparator = ' ';
            this.neSupVatSum.TypingMode = default(TypingMode);
            this.neSupVatSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(12, 365);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(108, 13);
            this.label34.TabIndex = 52;
            this.label34.Text = "Сумма пост.б/НДС:";
            // 
            // neSupSum
            // 
            this.neSupSum.BackColor = System.Drawing.SystemColors.Control;
            this.neSupSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSupSum.DecimalPlaces = 2;
            this.neSupSum.DecimalSeparator = ',';
            this.neSupSum.Enabled = false;
            this.neSupSum.Location = new System.Drawing.Point(17, 382);
            this.neSupSum.MaxLength = 18;
            this.neSupSum.Name = "neSupSum";
            this.neSupSum.Nullable = false;
            this.neSupSum.Positive = true;
            this.neSupSum.Size = new System.Drawing.Size(103, 20);
            this.neSupSum.TabIndex = 53;
            this.neSupSum.TabStop = false;
            this.neSupSum.Text = "0,00";
            this.neSupSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neSupSum.ThousandSeparator = ' ';
            this.neSupSum.TypingMode = default(TypingMode);
            this.neSupSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // ralraRexLabel8
            // 
            this.ralraRexLabel8.AutoSize = true;
            this.ralraRexLabel8.Location = new System.Drawing.Point(198, 241);
            this.ralraRexLabel8.Name = "ralraRexLabel8";
            this.ralraRexLabel8.Size = new System.Drawing.Size(92, 13);
            this.ralraRexLabel8.TabIndex = 30;
            this.ralraRexLabel8.Text = "Место хранения:";
            // 
            // neVAT
            // 
            this.neVAT.BackColor = System.Drawing.SystemColors.Control;
            this.neVAT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neVAT.DecimalPlaces = 2;
            this.neVAT.DecimalSeparator = ',';
            this.neVAT.Enabled = false;
            this.neVAT.Location = new System.Drawing.Point(647, 257);
            this.neVAT.MaxLength = 18;
            this.neVAT.Name = "neVAT";
            this.neVAT.Nullable = false;
            this.neVAT.Positive = true;
            this.neVAT.Size = new System.Drawing.Size(84, 20);
            this.neVAT.TabIndex = 37;
            this.neVAT.TabStop = false;
            this.neVAT.Text = "0,00";
            this.neVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neVAT.ThousandSeparator = ' ';
            this.neVAT.TypingMode = default(TypingMode);
            this.neVAT.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // mpStorePlace
            // 
            this.mpStorePlace.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpStorePlace.Location = new System.Drawing.Point(201, 257);
            this.mpStorePlace.Name = "mpStorePlace";
            this.mpStorePlace.ReadOnly = true;
            this.mpStorePlace.Size = new System.Drawing.Size(263, 20);
            this.mpStorePlace.TabIndex = 31;
            this.mpStorePlace.TabStop = false;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(644, 240);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(87, 13);
            this.label33.TabIndex = 36;
            this.label33.Text = "Ставка НДС, %:";
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(8, 223);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(718, 7);
            this.groupBox4.TabIndex = 25;
            this.groupBox4.TabStop = false;
            // 
            // ralraRexLabel1
            // 
            this.ralraRexLabel1.AutoSize = true;
            this.ralraRexLabel1.Location = new System.Drawing.Point(436, 205);
            this.ralraRexLabel1.Name = "ralraRexLabel1";
            this.ralraRexLabel1.Size = new System.Drawing.Size(32, 13);
            this.ralraRexLabel1.TabIndex = 23;
            this.ralraRexLabel1.Text = "ГТД:";
            // 
            // groupBox5
            // 
            this.groupBox5.Location = new System.Drawing.Point(7, 124);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(713, 7);
            this.groupBox5.TabIndex = 5;
            this.groupBox5.TabStop = false;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(23, 138);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(66, 13);
            this.label27.TabIndex = 6;
            this.label27.Text = "Накладная:";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(11, 161);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(78, 13);
            this.label28.TabIndex = 12;
            this.label28.Text = "Счет-фактура:";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(266, 138);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(36, 13);
            this.label29.TabIndex = 8;
            this.label29.Text = "Дата:";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(265, 161);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(36, 13);
            this.label30.TabIndex = 14;
            this.label30.Text = "Дата:";
            // 
            // tbIncomingNumber
            // 
            this.tbIncomingNumber.Location = new System.Drawing.Point(95, 135);
            this.tbIncomingNumber.Name = "tbIncomingNumber";
            this.tbIncomingNumber.Size = new System.Drawing.Size(155, 20);
            this.tbIncomingNumber.TabIndex = 7;
            // 
            // tbIncomingBillNumber
            // 
            this.tbIncomingBillNumber.Location = new System.Drawing.Point(95, 158);
            this.tbIncomingBillNumber.Name = "tbIncomingBillNumber";
            this.tbIncomingBillNumber.Size = new System.Drawing.Size(155, 20);
            this.tbIncomingBillNumber.TabIndex = 13;
            // 
            // dtpIncominglDate
            // 
            this.dtpIncominglDate.Checked = false;
            this.dtpIncominglDate.DataMember = null;
            this.dtpIncominglDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpIncominglDate.Location = new System.Drawing.Point(308, 136);
            this.dtpIncominglDate.Name = "dtpIncominglDate";
            this.dtpIncominglDate.ShowCheckBox = true;
            this.dtpIncominglDate.Size = new System.Drawing.Size(126, 20);
            this.dtpIncominglDate.TabIndex = 9;
            this.dtpIncominglDate.Value = null;
            this.dtpIncominglDate.ValueIsNull = true;
            this.dtpIncominglDate.ValueRequired = false;
            // 
            // dtpIncomingBillDate
            // 
            this.dtpIncomingBillDate.Checked = false;
            this.dtpIncomingBillDate.DataMember = null;
            this.dtpIncomingBillDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpIncomingBillDate.Location = new System.Drawing.Point(308, 159);
            this.dtpIncomingBillDate.Name = "dtpIncomingBillDate";
            this.dtpIncomingBillDate.ShowCheckBox = true;
            this.dtpIncomingBillDate.Size = new System.Drawing.Size(126, 20);
            this.dtpIncomingBillDate.TabIndex = 15;
            this.dtpIncomingBillDate.Value = null;
            this.dtpIncomingBillDate.ValueIsNull = true;
            this.dtpIncomingBillDate.ValueRequired = false;
            this.dtpIncomingBillDate.ValueChanged += new System.EventHandler(this.dtpIncomingBillDate_ValueChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.Location = new System.Drawing.Point(10, 422);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(718, 7);
            this.groupBox6.TabIndex = 64;
            this.groupBox6.TabStop = false;
            // 
            // mpScalingRatio
            // 
            this.mpScalingRatio.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpScalingRatio.ELikeTextOption = default(ELikeTextOption);
            this.mpScalingRatio.FocusAfterSelectEntity = true;
            this.mpScalingRatio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpScalingRatio.Location = new System.Drawing.Point(231, 200);
            this.mpScalingRatio.Name = "mpScalingRatio";
            this.mpScalingRatio.PluginMnemocode = "SCALING_RATIO";
            this.mpScalingRatio.SelectNextControlAfterSelectEntity = false;
            this.mpScalingRatio.Size = new System.Drawing.Size(187, 20);
            this.mpScalingRatio.TabIndex = 22;
            this.mpScalingRatio.UseEnterToOpenPlugin = true;
            this.mpScalingRatio.UseSpaceToOpenPlugin = true;
            this.mpScalingRatio.BeforePluginShow += new System.EventHandler<ScalingRatioCancelEventArgs>(this.mpScalingRatio_BeforePluginShow);
            this.mpScalingRatio.ValueChanged += new System.EventHandler(this.mpScalingRatio_ValueChanged);
            // 
            // mpSupplier
            // 
            this.mpSupplier.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpSupplier.ELikeTextOption = default(ELikeTextOption);
            this.mpSupplier.FocusAfterSelectEntity = true;
            this.mpSupplier.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpSupplier.Location = new System.Drawing.Point(80, 79);
            this.mpSupplier.Name = "mpSupplier";
            this.mpSupplier.PluginMnemocode = "CONTRACTOR";
            this.mpSupplier.SelectNextControlAfterSelectEntity = false;
            this.mpSupplier.Size = new System.Drawing.Size(170, 20);
            this.mpSupplier.TabIndex = 2;
            this.mpSupplier.UseEnterToOpenPlugin = true;
            this.mpSupplier.UseSpaceToOpenPlugin = true;
            this.mpSupplier.ValueChanged += new System.EventHandler(this.mpSupplier_ValueChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(9, 82);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(68, 13);
            this.label12.TabIndex = 1;
            this.label12.Text = "Поставщик:";
            // 
            // tbGTD
            // 
            this.tbGTD.Location = new System.Drawing.Point(470, 200);
            this.tbGTD.Name = "tbGTD";
            this.tbGTD.Size = new System.Drawing.Size(166, 20);
            this.tbGTD.TabIndex = 146;
            this.tbGTD.Search += new SearchByKeyDelegate(this.OnSearchCert);
            // 
            // lAlreadyCounted
            // 
            this.lAlreadyCounted.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lAlreadyCounted.AutoSize = true;
            this.lAlreadyCounted.ForeColor = System.Drawing.Color.Red;
            this.lAlreadyCounted.Location = new System.Drawing.Point(14, 495);
            this.lAlreadyCounted.Name = "lAlreadyCounted";
            this.lAlreadyCounted.Size = new System.Drawing.Size(106, 13);
            this.lAlreadyCounted.TabIndex = 147;
            this.lAlreadyCounted.Text = "Уже подобрано: {0}";
            this.lAlreadyCounted.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 327);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 148;
            this.label1.Text = "Резерв ИСГ:";
            // 
            // nbISG
            // 
            this.nbISG.BackColor = System.Drawing.SystemColors.Control;
            this.nbISG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbISG.DecimalPlaces = 2;
            this.nbISG.DecimalSeparator = ',';
            this.nbISG.Enabled = false;
            this.nbISG.Location = new System.Drawing.Point(17, 343);
            this.nbISG.MaxLength = 18;
            this.nbISG.Name = "nbISG";
            this.nbISG.Nullable = false;
            this.nbISG.Positive = false;
            this.nbISG.ReadOnly = true;
            this.nbISG.Size = new System.Drawing.Size(94, 20);
            this.nbISG.TabIndex = 149;
            this.nbISG.TabStop = false;
            this.nbISG.Text = "0,00";
            this.nbISG.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbISG.ThousandSeparator = ' ';
            this.nbISG.TypingMode = default(TypingMode);
            this.nbISG.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // mpStorePlaceNew
            // 
            this.mpStorePlaceNew.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpStorePlaceNew.ELikeTextOption = default(ELikeTextOption);
            this.mpStorePlaceNew.FocusAfterSelectEntity = true;
            this.mpStorePlaceNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpStorePlaceNew.Location = new System.Drawing.Point(201, 256);
            this.mpStorePlaceNew.Name = "mpStorePlaceNew";
            this.mpStorePlaceNew.PluginMnemocode = "STORE_PLACE_NEW";
            this.mpStorePlaceNew.SelectNextControlAfterSelectEntity = false;
            this.mpStorePlaceNew.Size = new System.Drawing.Size(263, 20);
            this.mpStorePlaceNew.TabIndex = 31;
            this.mpStorePlaceNew.TabStop = false;
            this.mpStorePlaceNew.UseEnterToOpenPlugin = true;
            this.mpStorePlaceNew.UseSpaceToOpenPlugin = true;
            // 
            // contractLabel
            // 
            this.contractLabel.AutoSize = true;
            this.contractLabel.Location = new System.Drawing.Point(257, 82);
            this.contractLabel.Name = "contractLabel";
            this.contractLabel.Size = new System.Drawing.Size(105, 13);
            this.contractLabel.TabIndex = 150;
            this.contractLabel.Text = "Договор/контракт:";
            // 
            // mpContract
            // 
            this.mpContract.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mpContract.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpContract.ELikeTextOption = default(ELikeTextOption);
            this.mpContract.FocusAfterSelectEntity = true;
            this.mpContract.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpContract.Location = new System.Drawing.Point(362, 79);
            this.mpContract.Name = "mpContract";
            this.mpContract.PluginMnemocode = "CONTRACTS";
            this.mpContract.SelectNextControlAfterSelectEntity = false;
            this.mpContract.Size = new System.Drawing.Size(133, 20);
            this.mpContract.TabIndex = 151;
            this.mpContract.UseEnterToOpenPlugin = true;
            this.mpContract.UseSpaceToOpenPlugin = true;
            this.mpContract.ValueChanged += new System.EventHandler(this.mpContract_ValueChanged);
            // 
            // neSupplierVat
            // 
            this.neSupplierVat.BackColor = System.Drawing.SystemColors.Window;
            this.neSupplierVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.neSupplierVat.DecimalPlaces = 2;
            this.neSupplierVat.DecimalSeparator = ',';
            this.neSupplierVat.Location = new System.Drawing.Point(647, 304);
            this.neSupplierVat.MaxLength = 18;
            this.neSupplierVat.Name = "neSupplierVat";
            this.neSupplierVat.Nullable = false;
            this.neSupplierVat.Positive = true;
            this.neSupplierVat.Size = new System.Drawing.Size(84, 20);
            this.neSupplierVat.TabIndex = 153;
            this.neSupplierVat.TabStop = false;
            this.neSupplierVat.Text = "0,00";
            this.neSupplierVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.neSupplierVat.ThousandSeparator = ' ';
            this.neSupplierVat.TypingMode = default(TypingMode);
            this.neSupplierVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.neSupplierVat.Enter += new System.EventHandler(this.price_enter);
            this.neSupplierVat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            this.neSupplierVat.Validated += new System.EventHandler(this.PriceValidated);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(649, 287);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 152;
            this.label2.Text = "НДС пост.:";
            // 
            // goscontractForServiceLabel
            // 
            this.goscontractForServiceLabel.AutoSize = true;
            this.goscontractForServiceLabel.Location = new System.Drawing.Point(9, 108);
            this.goscontractForServiceLabel.Name = "goscontractForServiceLabel";
            this.goscontractForServiceLabel.Size = new System.Drawing.Size(124, 13);
            this.goscontractForServiceLabel.TabIndex = 154;
            this.goscontractForServiceLabel.Text = "Госконтракт на услугу:";
            // 
            // goscontractForSupplyLabel
            // 
            this.goscontractForSupplyLabel.AutoSize = true;
            this.goscontractForSupplyLabel.Location = new System.Drawing.Point(370, 108);
            this.goscontractForSupplyLabel.Name = "goscontractForSupplyLabel";
            this.goscontractForSupplyLabel.Size = new System.Drawing.Size(138, 13);
            this.goscontractForSupplyLabel.TabIndex = 155;
            this.goscontractForSupplyLabel.Text = "Госконтракт на поставку:";
            // 
            // ucGoscontractForService
            // 
            this.ucGoscontractForService.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucGoscontractForService.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucGoscontractForService.ELikeTextOption = default(ELikeTextOption);
            this.ucGoscontractForService.Enabled = false;
            this.ucGoscontractForService.FocusAfterSelectEntity = true;
            this.ucGoscontractForService.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucGoscontractForService.Location = new System.Drawing.Point(136, 105);
            this.ucGoscontractForService.Name = "ucGoscontractForService";
            this.ucGoscontractForService.PluginMnemocode = "GOS_CONTRACT_SERVICE";
            this.ucGoscontractForService.SelectNextControlAfterSelectEntity = false;
            this.ucGoscontractForService.Size = new System.Drawing.Size(210, 20);
            this.ucGoscontractForService.TabIndex = 156;
            this.ucGoscontractForService.UseEnterToOpenPlugin = true;
            this.ucGoscontractForService.UseSpaceToOpenPlugin = true;
            this.ucGoscontractForService.BeforePluginShow += new GosContractsServiceBeforePluginShowCancelEventHandler(this.ucGoscontractForService_BeforePluginShow);
            // 
            // ucGoscontractForSupply
            // 
            this.ucGoscontractForSupply.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucGoscontractForSupply.ELikeTextOption = default(ELikeTextOption);
            this.ucGoscontractForSupply.FocusAfterSelectEntity = true;
            this.ucGoscontractForSupply.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucGoscontractForSupply.Location = new System.Drawing.Point(514, 105);
            this.ucGoscontractForSupply.Name = "ucGoscontractForSupply";
            this.ucGoscontractForSupply.PluginMnemocode = "GOS_CONTRACT";
            this.ucGoscontractForSupply.SelectNextControlAfterSelectEntity = false;
            this.ucGoscontractForSupply.Size = new System.Drawing.Size(210, 20);
            this.ucGoscontractForSupply.TabIndex = 158;
            this.ucGoscontractForSupply.UseEnterToOpenPlugin = true;
            this.ucGoscontractForSupply.UseSpaceToOpenPlugin = true;
            this.ucGoscontractForSupply.BeforePluginShow += new GosContractsBeforePluginShowCancelEventHandler(this.ucGoscontractForSupply_BeforePluginShow);
            this.ucGoscontractForSupply.ValueChanged += new System.EventHandler(this.ucGoscontractForSupply_ValueChanged);
            // 
            // InventoryVedItemForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(740, 525);
            this.Controls.Add(this.ucGoscontractForSupply);
            this.Controls.Add(this.ucGoscontractForService);
            this.Controls.Add(this.goscontractForSupplyLabel);
            this.Controls.Add(this.goscontractForServiceLabel);
            this.Controls.Add(this.neSupplierVat);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.mpContract);
            this.Controls.Add(this.contractLabel);
            this.Controls.Add(this.nbISG);
            this.Controls.Add(this.mpStorePlaceNew);
            this.Controls.Add(this.lAlreadyCounted);
            this.Controls.Add(this.tbGTD);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.neRetSum);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btRegCert);
            this.Controls.Add(this.neSupSumVat);
            this.Controls.Add(this.btSeries);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.neSupVatSum);
            this.Controls.Add(this.mpSupplier);
            this.Controls.Add(this.mpScalingRatio);
            this.Controls.Add(this.neSupSum);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.neVAT);
            this.Controls.Add(this.mpStorePlace);
            this.Controls.Add(this.dtpIncomingBillDate);
            this.Controls.Add(this.dtpIncominglDate);
            this.Controls.Add(this.neSupplierPriceVat);
            this.Controls.Add(this.tbIncomingBillNumber);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.neSupplierVatSum);
            this.Controls.Add(this.tbIncomingNumber);
            this.Controls.Add(this.neSupplierSumVat);
            this.Controls.Add(this.neSupplierVatPerUnit);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.label29);
            this.Controls.Add(this.label28);
            this.Controls.Add(this.neRegisterPrice);
            this.Controls.Add(this.neSupplierAdprice);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.neSupplierPrice);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.neProducerPrice);
            this.Controls.Add(this.ralraRexLabel1);
            this.Controls.Add(this.neRetailAdprice);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.tbBarcodeProducer);
            this.Controls.Add(this.neRetailVatSum);
            this.Controls.Add(this.labelGoods);
            this.Controls.Add(this.neFactAdprice);
            this.Controls.Add(this.labelQty);
            this.Controls.Add(this.neRetailVat);
            this.Controls.Add(this.neQuantity);
            this.Controls.Add(this.groupEmpty);
            this.Controls.Add(this.neRetailSumVat);
            this.Controls.Add(this.neRetailPriceVat);
            this.Controls.Add(this.labelScalingRatio);
            this.Controls.Add(this.ralraRexLabel8);
            this.Controls.Add(this.label33);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label37);
            this.Controls.Add(this.label36);
            this.Controls.Add(this.label35);
            this.Controls.Add(this.label34);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "InventoryVedItemForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Строка инвентаризационной ведомости";
            this.Load += new System.EventHandler(this.InventoryVedItemForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

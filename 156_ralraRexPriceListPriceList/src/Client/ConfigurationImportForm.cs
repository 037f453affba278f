/*
 * Edits one order-import configuration record in a form. The constructor fills the format, lot and
 * sale-price combo boxes from their enums. Object2Control copies a record into the controls and
 * then runs the format handler, which locks fields and trims lists for the chosen format.
 * Control2Object copies the controls back, writing the selected stores as XML. ValidateObject then
 * checks the record and the format-specific rules, and Save runs the base save with editing forced
 * on.
 */
using System;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.PriceList.PriceList.BusinessObjects;
using System.Xml;

namespace ralraRex.PriceList.PriceList.Client
{
    public partial class ConfigurationImportForm : BaseForm, IBaseFormMethods
    {
        /// <summary>
        /// Form-local record that the format handler writes the chosen format and lot into;
        /// Control2Object reads the controls, not this field, so values saved come from the combo
        /// boxes.
        /// </summary>
        readonly CONFIGURATION_IMPORT _confImport = new CONFIGURATION_IMPORT();

        /// <summary>
        /// The format combo gets items but no selection, while the lot and sale-price combos get
        /// their Default entries selected when their lists are not empty.
        /// </summary>
        public ConfigurationImportForm()
        {
            InitializeComponent();

            // Формат выгрузки
            Array values = Enum.GetValues(typeof(ImportFormat));
            foreach (ImportFormat value in values)
            {
                cbFormat.Items.Add(new ImportFormatDescription(value));
            }

            // Подбор партии
            values = Enum.GetValues(typeof(ChoiceLot));
            foreach (ChoiceLot value in values)
            {
                cbChoiceLot.Items.Add(new ChoiceLotDescription(value));
            }

            if (cbChoiceLot.Items.Count > 0)
            {
                // Selecting a freshly built description only takes effect if the list holds an
                // item equal to it; otherwise a DropDownList combo is left with no selection.
                cbChoiceLot.SelectedItem = new ChoiceLotDescription(ChoiceLotDescription.Default);
            }

            // Цена реализации
            values = Enum.GetValues(typeof(PriceSale));
            foreach (PriceSale value in values)
            {
                cbPriceSale.Items.Add(new PriceSaleDescription(value));
            }

            if (cbPriceSale.Items.Count > 0)
            {
                cbPriceSale.SelectedItem = new PriceSaleDescription(PriceSaleDescription.Default);
            }
        }

        #region Implementation of IBaseFormMethods

        public string DocumentType
        {
            get { return "Настройка импорта заказов"; }
        }

        /// <summary>
        /// Works out the effective format, falling back to ImportFormatDescription.Default when
        /// nothing is selected, and records it in _confImport. For EPRIKA, LGOTA and FarmMarket it
        /// rebuilds both lists and sets which fields are editable. Any other format only updates
        /// _confImport and leaves the controls as they were.
        /// </summary>
        private void cbFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            var format = cbFormat.SelectedItem as ImportFormatDescription;
            _confImport.RETURN_IMPORT_FORMAT = format == null ? ImportFormatDescription.Default : format.IFormat;

            if ((format == null ? ImportFormatDescription.Default : format.IFormat) == ImportFormat.EPRIKA)
            {
                // EPRIKA keeps the full lists, forces the lot to PRICE and locks that combo. It
                // clears and locks the key, clears the supplier, and selects the sale price held
                // in _confImport.
                FormationPriceSale(ImportFormat.EPRIKA);

                FormationChoiceLot(ImportFormat.EPRIKA);

                _confImport.RETURN_CHOICE_LOT = ChoiceLot.PRICE;
                cbChoiceLot.SelectedItem = new ChoiceLotDescription(_confImport.RETURN_CHOICE_LOT);
                cbPriceSale.SelectedItem = new PriceSaleDescription(_confImport.RETURN_PRICE_SALE);

                tbKey.Text = string.Empty;
                cbChoiceLot.Enabled = false;
                chbAutoFormation.Enabled = true;
                tbKey.Enabled = false;
                ucSupplierFarmMarket.Enabled = false;
                ucSupplierFarmMarket.Guid = Guid.Empty;
            }
            else if ((format == null ? ImportFormatDescription.Default : format.IFormat) == ImportFormat.LGOTA)
            {
                // LGOTA drops the PRICE entries from both lists, forces the lot to GOODS and locks
                // it. It leaves the key and auto-bill editable, and clears and disables the
                // supplier.
                FormationPriceSale(ImportFormat.LGOTA);

                FormationChoiceLot(ImportFormat.LGOTA);

                _confImport.RETURN_CHOICE_LOT = ChoiceLot.GOODS;
                cbChoiceLot.SelectedItem = new ChoiceLotDescription(_confImport.RETURN_CHOICE_LOT);
                cbChoiceLot.Enabled = false;
                cbPriceSale.Enabled = true;
                chbAutoFormation.Enabled = true;
                tbKey.Enabled = true;
                ucSupplierFarmMarket.Enabled = false;
                ucSupplierFarmMarket.Guid = Guid.Empty;
            }
            else if ((format == null ? ImportFormatDescription.Default : format.IFormat) == ImportFormat.FarmMarket)
            {
                // FarmMarket uses the same reduced lists and forced GOODS lot. It forces auto-bill
                // on and locks it, and enables the supplier; ValidateObject then requires a key
                // and exactly one store for this format.
                FormationPriceSale(ImportFormat.FarmMarket);

                FormationChoiceLot(ImportFormat.FarmMarket);

                _confImport.RETURN_CHOICE_LOT = ChoiceLot.GOODS;
                cbChoiceLot.SelectedItem = new ChoiceLotDescription(_confImport.RETURN_CHOICE_LOT);
                cbChoiceLot.Enabled = false;
                cbPriceSale.Enabled = true;
                tbKey.Enabled = true;
                chbAutoFormation.Checked = true;
                chbAutoFormation.Enabled = false;
                ucSupplierFarmMarket.Enabled = true;
            }
        }

        /// <summary>
        /// Rebuilds the sale-price list from PriceSale, dropping PRICE for LGOTA and FarmMarket. It
        /// then selects Default for EPRIKA and RETAIL for any other format. Example: for LGOTA the
        /// list loses PRICE and RETAIL ends up selected.
        /// </summary>
        private void FormationPriceSale(ImportFormat format)
        {
            cbPriceSale.Items.Clear();

            var values = Enum.GetValues(typeof(PriceSale));
            foreach (PriceSale value in values)
            {
                cbPriceSale.Items.Add(new PriceSaleDescription(value));
            }

            if (format == ImportFormat.LGOTA || format == ImportFormat.FarmMarket)
            {
                // Remove finds the item by equality with this new instance; if none compares
                // equal, the list stays unchanged.
                cbPriceSale.Items.Remove(new PriceSaleDescription(PriceSale.PRICE));
            }

            if (cbPriceSale.Items.Count > 0)
            {
                cbPriceSale.SelectedItem = format == ImportFormat.EPRIKA ? new PriceSaleDescription(PriceSaleDescription.Default) : new PriceSaleDescription(PriceSale.RETAIL);
            }
        }

        /// <summary>
        /// Mirrors FormationPriceSale for lots: PRICE is dropped for LGOTA and FarmMarket, and the
        /// selection becomes Default for EPRIKA and GOODS otherwise.
        /// </summary>
        private void FormationChoiceLot(ImportFormat format)
        {
            cbChoiceLot.Items.Clear();

            var values = Enum.GetValues(typeof(ChoiceLot));
            foreach (ChoiceLot value in values)
            {
                cbChoiceLot.Items.Add(new ChoiceLotDescription(value));
            }

            if (format == ImportFormat.LGOTA || format == ImportFormat.FarmMarket)
            {
                cbChoiceLot.Items.Remove(new ChoiceLotDescription(ChoiceLot.PRICE));
            }

            if (cbChoiceLot.Items.Count > 0)
            {
                cbChoiceLot.SelectedItem = format == ImportFormat.EPRIKA ? new ChoiceLotDescription(ChoiceLotDescription.Default) : new ChoiceLotDescription(ChoiceLot.GOODS);
            }
        }

        /// <summary>
        /// Copies every control into the record. A combo with no selection writes that enum's
        /// Default, and the supplier Guid is written even while its control is disabled.
        /// </summary>
        public void Control2Object(IBusinessObject editObject)
        {
            var obj = (CONFIGURATION_IMPORT)editObject;

            obj.AP_IMPORT = ucAPImport.Code;
            obj.AP_ARCHIVE = ucAPArchive.Code;
            obj.AP_UNLOAD_REFUS = ucAPRefusal.Code;
            // Casting the decimal to int drops any fraction; the box is set to zero decimal
            // places.
            obj.QTY_DAYS_RES = (int)nbQtyDaysReserv.Value;
            obj.IS_AUTO_BILL = chbAutoFormation.Checked;
            obj.IMPORT_KEY = tbKey.Text;
            obj.ID_GROUP_BUYER = mpGroupBuyer.Id;

            var format = cbFormat.SelectedItem as ImportFormatDescription;
            var lot = cbChoiceLot.SelectedItem as ChoiceLotDescription;
            var price = cbPriceSale.SelectedItem as PriceSaleDescription;

            obj.RETURN_IMPORT_FORMAT = format == null ? ImportFormatDescription.Default : format.IFormat;
            obj.RETURN_CHOICE_LOT = lot == null ? ChoiceLotDescription.Default : lot.Lot;
            obj.RETURN_PRICE_SALE = price == null ? PriceSaleDescription.Default : price.Price;

            obj.ID_CONTRACTOR_SUPPLIER = ucSupplierFarmMarket.Guid;

            // Builds one ID_STORE child per selected store under a root XML node, the same path
            // Object2Control reads back; with no stores, only the root is stored.
            var xml = new XmlDocument();
            var xmlSot = Utils.AddNode(xml, "XML");
            foreach (DataRowItem item in ucStore.Items)
            {
                Utils.AddNode(xmlSot, "ID_STORE", item.Id);
            }
            obj.STORE = xml.InnerXml;
        }

        /// <summary>
        /// Loads the record field by field, then runs the format handler so its locks and forced
        /// values apply on top of the loaded values.
        /// </summary>
        public void Object2Control(IBusinessObject editObject)
        {
            var obj = (CONFIGURATION_IMPORT)editObject;

            ucAPImport.Code = obj.AP_IMPORT;
            ucAPArchive.Code = obj.AP_ARCHIVE;
            ucAPRefusal.Code = obj.AP_UNLOAD_REFUS;
            nbQtyDaysReserv.Value = obj.QTY_DAYS_RES;
            chbAutoFormation.Checked = obj.IS_AUTO_BILL;
            tbKey.Text = obj.IMPORT_KEY;
            mpGroupBuyer.Id = obj.ID_GROUP_BUYER;
            cbFormat.SelectedItem = new ImportFormatDescription(obj.RETURN_IMPORT_FORMAT);
            cbChoiceLot.SelectedItem = new ChoiceLotDescription(obj.RETURN_CHOICE_LOT);
            cbPriceSale.SelectedItem = new PriceSaleDescription(obj.RETURN_PRICE_SALE);

            // An empty supplier Guid leaves whatever the supplier control already holds.
            if (obj.ID_CONTRACTOR_SUPPLIER != Guid.Empty)
            {
                ucSupplierFarmMarket.Guid = obj.ID_CONTRACTOR_SUPPLIER;
            }

            // A null or empty STORE leaves the store list as it is, rather than clearing it.
            if (!string.IsNullOrEmpty(obj.STORE))
            {
                var xml = new XmlDocument();
                xml.LoadXml(obj.STORE);

                var nl = xml.SelectNodes("/XML/ID_STORE");
                // The store control's plugin is set up on first load, before items are cleared and
                // added.
                if (ucStore.PluginContol == null)
                {
                    ucStore.SetPluginControl(ucStore.Mnemocode);
                }
                ucStore.Items.Clear();

                if (nl != null)
                {
                    foreach (XmlNode node in nl)
                    {
                        // Each node's own text ("." path) is read as a long store id.
                        var idStore = Utils.GetLong(node, ".");
                        ucStore.AddItem(idStore);
                    }
                }
            }

            // Runs last so the rules of the loaded format (enabled fields, reduced lists, forced
            // values) are applied on top of the loaded values. The handler rebuilds both combo
            // lists and sets their selections again, so it can replace the lot just assigned
            // above. The loaded sale price is selected again when the rebuilt list offers it.
            cbFormat_SelectedIndexChanged(null, null);

            // Example: an LGOTA record saved with sale price PRICE finds no PRICE in the rebuilt
            // list, so the RETAIL chosen by FormationPriceSale stays selected.
            var loadedPrice = new PriceSaleDescription(obj.RETURN_PRICE_SALE);
            if (cbPriceSale.Items.Contains(loadedPrice))
            {
                cbPriceSale.SelectedItem = loadedPrice;
            }
        }

        public void SetControlsState(bool canModify)
        {
            // The editable state comes from the controller's check of the current EditObject, and
            // it sets CanModify before the listed controls are toggled.
            CanModify = ((ConfigurationImportController)_controller).ValidateEditConfiguration((CONFIGURATION_IMPORT)EditObject);

            cbFormat.Enabled = CanModify;
            tbKey.Enabled = CanModify;
            cbChoiceLot.Enabled = CanModify;
            cbPriceSale.Enabled = CanModify;
            ucStore.Enabled = CanModify;
            ucAPImport.Enabled = CanModify;
            ucAPRefusal.Enabled = CanModify;
            ucAPArchive.Enabled = CanModify;
            chbAutoFormation.Enabled = CanModify;
            nbQtyDaysReserv.Enabled = CanModify;
        }

        /// <summary>
        /// Checks run in a fixed order, and the first one that fails shows its message and returns
        /// false. The format is read from the combo box, not from the record.
        /// </summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            var obj = (CONFIGURATION_IMPORT)editObject;

            if (obj.AP_IMPORT == null || string.IsNullOrEmpty(obj.AP_IMPORT.Trim()))
            {
                Logger.ShowInfo("Точка доступа для импорта должна быть задана");
                return false;
            }

            if (obj.AP_ARCHIVE == null || string.IsNullOrEmpty(obj.AP_ARCHIVE.Trim()))
            {
                Logger.ShowInfo("Точка доступа для архива заказов должна быть задана");
                return false;
            }

            if (obj.AP_UNLOAD_REFUS == null || string.IsNullOrEmpty(obj.AP_UNLOAD_REFUS.Trim()))
            {
                Logger.ShowInfo("Точка доступа для выгрузки отказов должна быть задана");
                return false;
            }

            var format = cbFormat.SelectedItem as ImportFormatDescription;

            if ((format == null ? ImportFormatDescription.Default : format.IFormat) == ImportFormat.LGOTA
                || (format == null ? ImportFormatDescription.Default : format.IFormat) == ImportFormat.FarmMarket)
            {
                if (string.IsNullOrEmpty(obj.IMPORT_KEY))
                {
                    Logger.ShowInfo("Задайте ключ");
                    return false;
                }
            }

            if ((format == null ? ImportFormatDescription.Default : format.IFormat) == ImportFormat.EPRIKA)
            {
                // The duplicate-EPRIKA check applies only to a new record (ID_CONFIGURATION_IMPORT
                // of 0) and blocks it when the controller's ValidateSave returns true.
                if (((ConfigurationImportController)_controller).ValidateSave() && obj.ID_CONFIGURATION_IMPORT == 0)
                {
                    Logger.ShowInfo("Настройка для формата выгрузки типа Еприка уже существует");
                    return false;
                }
            }

            // Exactly one store is required: zero or two selected stores both fail.
            if ((format == null ? ImportFormatDescription.Default : format.IFormat) == ImportFormat.FarmMarket && ucStore.Items.Count != 1)
            {
                Logger.ShowInfo("Для формата ФармРынок-Заказы необходимо выбрать ровно 1 склад");
                return false;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Forces CanModify to true so the base save and its validation run even in view mode. The
        /// finally block restores the previous mode even if base.Save throws.
        /// </summary>
        protected override bool Save()
        {
            bool currentMode = CanModify;
            //Чтобы не зависило от настроек формы и можно было бы сохранять данные даже когда форма открыта в режиме просмотра - иначе светиться предупреждение о невозможности редактирования в статус-баре
            CanModify = true;
            //Вызываем базовый метод, чтобы происходили все проверки и валидация
            try
            {
                return base.Save();
            }
            finally
            {
                CanModify = currentMode;
            }
        }
    }
}

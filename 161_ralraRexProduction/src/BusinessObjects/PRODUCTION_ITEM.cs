/*
 * Models one produced line: its calculation card ingredients (Items) and the lots drawn for them
 * (Lots) drive its Cost. Setting Quantity, Numerator or Denominator recomputes every ingredient;
 * lot list events recompute all ingredients or just the one a lot maps to, and card list events
 * compute a new ingredient or re-sum Cost. Each ingredient recalculation re-sums the line Cost,
 * whose setter raises CostChanged. The same object is shown to contract documents through
 * IGosContractDocItem and to reservation through IReserveDoc, with lots as the reserved items.
 * Validation requests from both lists are passed on to the ValidateCalculationCard and ValidateLot
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck;

namespace ralraRex.Production.BusinessObjects
{
    public class PRODUCTION_ITEM
                : ITableEditorItem
                , IValidatableItem, IDataErrorInfo
                , IReserveDoc
                , IGosContractDocItem
    {
        protected string goods_name;

        #region IGosContractDocItem implementation

        public Guid ID_GOS_CONTRACT_GOODS { get; set; }

        /// <summary>
        /// The explicit members map the contract names onto IdGoods, Quantity and PriceSal.
        /// </summary>
        long IGosContractDocItem.ID_GOODS { get { return IdGoods; } }

        public string DOSAGE { get; set; }

        public string MNN { get; set; }

        decimal IGosContractDocItem.QTY { get { return Quantity; } }

        decimal IGosContractDocItem.PRICE { get { return PriceSal; } }

        /// <summary>
        /// A zero ratio part is given to contract documents as 1, so a Numerator 0 / Denominator 0
        /// line reads as 1/1.
        /// </summary>
        int IGosContractDocItem.DENOMINATOR { get { return Denominator == 0 ? 1 : Denominator; } }

        int IGosContractDocItem.NUMERATOR { get { return Numerator == 0 ? 1 : Numerator; } }

        [GosContractDocItemProperty(GosContractDocItemPropertyKind.NAME)]
        [SupplierDataCheck(TypeSupplierDataCheck.NameGoodsService2)]
        public string GOODS_NAME { get { return Name; } }

        void IGosContractDocItem.Bind(GOS_CONTRACT contract, GOS_CONTRACT_GOODS goods)
        {
        }

        #endregion

        #region Calculated columns

        /// <summary>
        /// Example: PriceSal 110, Quantity 2, VatSal 10 gives SumSal 220, SumSalWOVAT 220 / 1.1 =
        /// 200 and SVATSal 20.
        /// </summary>
        public decimal SumSal { get { return PriceSal*Quantity; } }

        public decimal SVATSal { get { return SumSal - SumSalWOVAT; } }

        /// <summary>
        /// VatSal is treated as a percentage added on top of the net amount.
        /// </summary>
        public decimal SumSalWOVAT { get { return SumSal/(1 + VatSal/100); } }

        #endregion

        #region Calculation card

        private void CalculateCalculationCardItems()
        {
            // Runs CalculateCalculationCardItem on every ingredient, so Cost is re-summed and
            // CostChanged raised once per ingredient.
            Items.ForEach(CalculateCalculationCardItem);
        }

        private void CalculateCalculationCardItem(PRODUCTION_CALCULATION_CARD_ITEM item)
        {
            // An ExitQty below 1 counts as 1. Example: Quantity 2, Numerator 1, Denominator 2,
            // ingredient Quantity 3, ExitQty 0 gives 2 × 1 / 2 × 3 / 1 = 3.
            int exitQty = ExitQty >= 1 ? ExitQty : 1;
            item.QuantityProd = Denominator != 0 ? Quantity*Numerator/Denominator*item.Quantity/exitQty : 0;
            decimal quantityLot = 0, cost = 0;
            foreach (var itemLot in _lots)
            {
                if (IsLotAppliesToCalculationCardItem(itemLot, item))
                {
                    // Each matching lot is converted to the ingredient's own units through the
                    // lot's ratio and then the ingredient's inverted ratio. A zero lot Denominator
                    // or ingredient Numerator adds 0, like the guarded line above.
                    quantityLot += itemLot.Denominator != 0 && item.Numerator != 0 ? (itemLot.Quantity*itemLot.Numerator/itemLot.Denominator)*(decimal) item.Denominator/item.Numerator : 0;
                    // Cost is added for every matching lot, even one whose quantity counted as 0.
                    cost += itemLot.Cost;
                }
            }
            item.QuantityLot = quantityLot;
            item.Cost = cost;
            // The line Cost is the sum over all ingredients rounded to 7 decimals; assigning it
            // raises CostChanged.
            Cost = Math.Round(_items.Sum(x => x.Cost), 7);
        }

        [XmlProperty("CALCULATION_CARD_ITEM")]
        public ValidatableList<PRODUCTION_CALCULATION_CARD_ITEM> Items { get { return _items; } }

        public bool IsLotAppliesToCalculationCardItem(PRODUCTION_ITEM_LOT lot, PRODUCTION_CALCULATION_CARD_ITEM item)
        {
            // Matching is by goods id alone, so a lot applies to every ingredient with that
            // IdGoods.
            return lot.CalculationCardItemIdGoods == item.IdGoods;
        }

        private readonly Dictionary<PRODUCTION_ITEM_LOT, PRODUCTION_CALCULATION_CARD_ITEM> _applianceCache = new Dictionary<PRODUCTION_ITEM_LOT, PRODUCTION_CALCULATION_CARD_ITEM>();

        public PRODUCTION_CALCULATION_CARD_ITEM GetCalculationCardItem(PRODUCTION_ITEM_LOT lot)
        {
            // The first lookup for a lot is kept, null included, and later calls for the same lot
            // return it without searching Items again; Find returns the first matching ingredient.
            if (!_applianceCache.ContainsKey(lot))
                _applianceCache.Add(lot, _items.Find(x => IsLotAppliesToCalculationCardItem(lot, x)));
            return _applianceCache[lot];
        }

        #endregion

        #region Lots

        [XmlProperty("LOT")]
        public SpecialValidatableList<PRODUCTION_ITEM_LOT> Lots { get { return _lots; } }
        #endregion

        #region IReserveDoc implementation

        /// <summary>
        /// The reservation document is identified by this line's global id.
        /// </summary>
        Guid IReserveDoc.IdDocGlobal { get { return IdProductionItemGlobal; } }

        /// <summary>
        /// A new list is built on each access, so adding to or removing from it does not change
        /// Lots.
        /// </summary>
        List<IReserveDocItem> IReserveDoc.Items { get { return new List<IReserveDocItem>(_lots); } }

        #endregion

        [DataProperty("ID_PRODUCTION_ITEM_GLOBAL")]
        [XmlProperty("ID_PRODUCTION_ITEM_GLOBAL")]
        public Guid IdProductionItemGlobal { get; set; }

        [XmlProperty("ID_GOODS_GLOBAL")]
        [DataProperty("ID_GOODS_GLOBAL")]
        public Guid IdGoodsGlobal { get; set; }

        [DataProperty("ID_GOODS")]
        [XmlProperty("ID_GOODS")]
        public long IdGoods { get; set; }

        [DataProperty("CODE")]
        public string Code { get; set; }

        [DataProperty("NAME")]
        [GosContractDocItemProperty(GosContractDocItemPropertyKind.NAME)]
        [ContractsDocItem(ContractsDocItemField.NAME)]
        public string Name { get; set; }

        [DataProperty("PRODUCER")]
        public string Producer { get; set; }

        [DataProperty("COUNTRY")]
        public string Country { get; set; }

        [XmlProperty("ID_SCALING_RATIO")]
        [DataProperty("ID_SCALING_RATIO")]
        public long IdScalingRatio { get; set; }

        private int _numerator;

        [DataProperty("NUMERATOR")]
        public int Numerator
        {
            get { return _numerator; }
            // Each assignment recomputes every ingredient, even when the value is unchanged.
            set
            {
                _numerator = value;
                CalculateCalculationCardItems();
            }
        }

        private int _denominator;

        [DataProperty("DENOMINATOR")]
        public int Denominator
        {
            get { return _denominator; }
            set
            {
                _denominator = value;
                CalculateCalculationCardItems();
            }
        }
        
        [DataProperty("SCALING_RATIO")]
        public string ScalingRatio { get; set; }

        private decimal _quantity;

        [XmlProperty("QUANTITY")]
        [ContractsDocItem(ContractsDocItemField.QTY)]
        [DataProperty("QUANTITY")]
        [GosContractDocItemProperty(GosContractDocItemPropertyKind.QTY)]
        public decimal Quantity
        {
            get { return _quantity; }
            set
            {
                _quantity = value;
                CalculateCalculationCardItems();
            }
        }

        [DataProperty("IS_WEIGHT")]
        public bool IsWeight { get; set; }

        [DataProperty("IMPORTANT")]
        public bool Important { get; set; }

        [DataProperty("REGISTER_PRICE")]
        public decimal RegisterPrice { get; set; }

        [DataProperty("MAX_PRICE_SAL")]
        public decimal MaxPriceSal { get; set; }

        [XmlProperty("BEST_BEFORE_DAYS")]
        [DataProperty("BEST_BEFORE_DAYS")]
        public int BestBeforeDays { get; set; }

        [XmlProperty("BEST_BEFORE")]
        [DataProperty("BEST_BEFORE")]
        public DateTime BestBefore { get; set; }

        [XmlProperty("SERIES_NUMBER")]
        [DataProperty("SERIES_NUMBER")]
        public string SeriesNumber { get; set; }

        [XmlProperty("TARIFF")]
        [DataProperty("TARIFF")]
        public decimal Tariff { get; set; }

        /// <summary>
        /// Example: Tariff 10, Numerator 1, Denominator 2, Quantity 4 gives 10 × 1 / 2 × 4 = 20; a
        /// zero Denominator gives 0.
        /// </summary>
        public decimal TariffItem { get { return Denominator==0 ? 0 : Tariff*Numerator/Denominator*Quantity;} }

        [XmlProperty("EXIT_QTY")]
        [DataProperty("EXIT_QTY")]
        public int ExitQty { get; set; }

        [DataProperty("ADPRICE_SAL")]
        [XmlProperty("ADPRICE_SAL", false)]
        public decimal AdpriceSal { get; set; }

        [XmlProperty("VAT_SAL", false)]
        [DataProperty("VAT_SAL")]
        public decimal VatSal { get; set; }

        [XmlProperty("PRICE_SAL")]
        [GosContractDocItemProperty(GosContractDocItemPropertyKind.PRICE)]
        [ContractsDocItem(ContractsDocItemField.PRICE)]
        [DataProperty("PRICE_SAL")]
        public decimal PriceSal { get; set; }

        [XmlProperty("COST")]
        public decimal Cost
        {
            get { return _cost; }
            set
            {
                _cost = value; 
                // The event fires on every assignment, including recalculations that produce the
                // same value.
                OnCostChanged(EventArgs.Empty);
            }
        }

        [DataProperty("ORIGINAL_COST")]
        [EqualityIgnore]
        public decimal OriginalCost { get; set; }

        [DataProperty("IS_INDIVIDUAL_RECIPE")]
        public bool IsIndividualRecipe { get; set; }

        #region Cost changed notifications

        /// <summary>
        /// Subscribers are called with this item as sender and EventArgs.Empty.
        /// </summary>
        public EventHandler CostChanged;

        private decimal _cost;

        private void OnCostChanged(EventArgs e)
        {
            // Copying to a local means a handler removed between the check and the call cannot
            // leave a null to invoke.
            var handler = CostChanged;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region Recalculation card and lots

        private readonly ValidatableList<PRODUCTION_CALCULATION_CARD_ITEM> _items;
        private readonly SpecialValidatableList<PRODUCTION_ITEM_LOT> _lots;

        public PRODUCTION_ITEM()
        {
            // The lists must exist before any Quantity, Numerator or Denominator assignment,
            // because those setters walk Items and the lots.
            _validator = new ItemValidator(this);

            // The list's validation callback is routed to OnValidateCalculationCard, which passes
            // it on to ValidateCalculationCard.
            _items = new ValidatableList<PRODUCTION_CALCULATION_CARD_ITEM>(OnValidateCalculationCard);
            _items.ListChanged += OnCalculationCardItemsChanged;

            _lots = new SpecialValidatableList<PRODUCTION_ITEM_LOT>(OnValidateLot);
            _lots.ListChanged += OnLotsChanged;
        }

        private void OnLotsChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                // A reset may replace all lots, so every ingredient is recomputed.
                case ListChangedType.Reset:
                    CalculateCalculationCardItems();
                    break;
                case ListChangedType.ItemAdded:
                    {
                        // NewIndex is the added lot's position; only the ingredient it maps to is
                        // recomputed, and a lot matching none changes nothing.
                        var lot = _lots[e.NewIndex];
                        // Recalculate lot item for calculation card item
                        var item2 = GetCalculationCardItem(lot);
                        if (item2 != null)
                            CalculateCalculationCardItem(item2);
                    }
                    break;
                // A removal recomputes every ingredient instead of only the one the lot mapped to.
                case ListChangedType.ItemDeleted:
                    CalculateCalculationCardItems();
                    break;
                case ListChangedType.ItemChanged:
                    {
                        var lot = _lots[e.NewIndex];
                        var item2 = GetCalculationCardItem(lot);
                        if (item2 != null)
                            CalculateCalculationCardItem(item2);
                    }
                    break;
                case ListChangedType.ItemMoved:
                // Moves and schema changes do not affect quantities or costs.
                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorDeleted:
                case ListChangedType.PropertyDescriptorChanged:
                    break;
                default:
                    // Thrown only for ListChangedType values not listed above.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void OnCalculationCardItemsChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    // A newly added ingredient gets its needed and drawn quantities and cost
                    // computed at once; removals and resets re-sum the line cost; edits do not
                    // recalculate.
                    CalculateCalculationCardItem(_items[e.NewIndex]);
                    break;
                case ListChangedType.Reset:
                case ListChangedType.ItemDeleted:
                    // ItemDeleted comes before the ingredient leaves the list, so the one at
                    // NewIndex is left out; a reset gives -1 and leaves none out.
                    Cost = Math.Round(_items.Where((x, i) => i != e.NewIndex).Sum(x => x.Cost), 7);
                    break;
                case ListChangedType.ItemMoved:
                case ListChangedType.ItemChanged:
                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorDeleted:
                case ListChangedType.PropertyDescriptorChanged:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Receives validation requests from Items with this line, not the list, as sender.
        /// </summary>
        public ValidationHandler ValidateCalculationCard;

        public ValidationHandler ValidateLot;

        private void OnValidateCalculationCard(object sender, ValidationArgs e)
        {
            // With no subscriber the ValidationArgs are left as the list passed them.
            if (ValidateCalculationCard != null)
                ValidateCalculationCard(this, e);
        }

        private void OnValidateLot(object sender, ValidationArgs e)
        {
            if (ValidateLot != null)
                ValidateLot(this, e);
        }

        #endregion

        #region IValidatableItem implementation

        public ValidationHandler ValidationHandler { get; set; }

        /// <summary>
        /// Rows are shown by Name.
        /// </summary>
        public string ItemText { get { return Name; } }

        private readonly ItemValidator _validator;

        public ItemValidator Validator { get { return _validator; } }

        #endregion

        #region IDataErrorInfo implementation

        /// <summary>
        /// Per-column and whole-row errors both come from the validator built in the constructor.
        /// </summary>
        public string this[string columnName] { get { return _validator[columnName]; } }

        public string Error { get { return _validator.Error; } }

        #endregion
    }
}

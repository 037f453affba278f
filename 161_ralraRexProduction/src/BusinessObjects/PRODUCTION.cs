/*
 * Holds a production document: header values, sale totals, a gos contract reference and a list of
 * PRODUCTION_ITEM lines. The constructor creates that list and subscribes OnItemsChanged to it.
 * When a line is added or changed, InitItem routes the line's ValidateCalculationCard, ValidateLot
 * and CostChanged to the document's delegates. GenerateSeries then recomputes the line's
 * best-before date and, if IsGeneratedProductSeries is set, its series number from the mnemocode
 * and the 1-based position. CalculateSummary sums the line totals into the header, and
 * IGosContractDoc is implemented explicitly over IdContractorTo, Date and the same lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.Production.BusinessObjects
{
    public class PRODUCTION :
        IBusinessObject, IGosContractDoc
    {
        #region Fields

        protected ValidatableList<PRODUCTION_ITEM> items;

        /// <summary>
        /// The line list that every member of this class works on. It is created in the constructor
        /// with OnValidateItem and watched through ListChanged.
        /// </summary>
        private readonly ValidatableList<PRODUCTION_ITEM> _items;

        #endregion

        #region Validation

        /// <summary>
        /// ValidateItem receives requests raised through the line list. ValidateCalculationCard and
        /// ValidateLot receive the per-line requests that InitItem forwards, with the line as
        /// sender.
        /// </summary>
        public ValidationHandler ValidateItem;
        public ValidationHandler ValidateCalculationCard;
        public ValidationHandler ValidateLot;

        #endregion

        #region Class-specific properties

        [DataProperty("ID_PRODUCTION_GLOBAL")]
        public Guid IdProductionGlobal
        { get; set; }

        /// <summary>
        /// Мнемокод
        /// </summary>
        [DataProperty("MNEMOCODE")]
        public string Mnemocode
        { get; set; }

        /// <summary>
        /// Дата
        /// </summary>
        [DataProperty("DATE")]
        [XmlProperty("DATE")]
        public DateTime Date
        { get; set; }


        /// <summary>
        /// Состояние
        /// </summary>
        [DataProperty("DOCUMENT_STATE")]
        public string DocumentState
        { get; set; }

        /// <summary>
        /// Идентификатор склада
        /// </summary>
        [XmlProperty("ID_STORE")]
        [DataProperty("ID_STORE")]
        public long IdStore
        { get; set; }

        /// <summary>
        /// Идентификатор поставщика
        /// </summary>
        [DataProperty("ID_CONTRACTOR")]
        public long IdContractor
        { get; set; }


        /// <summary>
        /// Идентификатор целевого подразделения (получателя)
        /// </summary>
        [XmlProperty("ID_STORE_TO")]
        [DataProperty("ID_STORE_TO")]
        public long IdStoreTo
        { get; set; }


        /// <summary>
        /// Идентификатор контрагента-получателя товарно-материальных ценностей
        /// </summary>
        [DataProperty("ID_CONTRACTOR_TO")]
        public long IdContractorTo
        { get; set; }

        /// <summary>
        /// Примечание
        /// </summary>
        [XmlProperty("COMMENT")]
        [DataProperty("COMMENT")]
        public string Comment
        { get; set; }

        /// <summary>
        /// Сумма продажи с НДС
        /// </summary>
        [XmlProperty("SUM_SAL")]
        [DataProperty("SUM_SAL")]
        public decimal SumSal
        { get; set; }

        /// <summary>
        /// Сумма НДС от продажи
        /// </summary>
        [DataProperty("SVAT_SAL")]
        public decimal SVATSal
        { get; set; }

        /// <summary>
        /// Сумма продажи без НДС
        /// </summary>
        [DataProperty("SUM_SAL_WO_VAT")]
        public decimal SumSalWOVAT
        { get; set; }

        /// <summary>
        /// Идентификатор контрагента-получателя
        /// </summary>
        [XmlProperty("ID_CONTRACTOR_RECIPIENT")]
        [DataProperty("ID_CONTRACTOR_RECIPIENT")]
        public long IdContractorRecipient
        { get; set; }

        /// <summary>
        /// Соц. паспорт клубного питания
        /// </summary>
        [DataProperty("ID_GOS_CONTRACT")]
        [XmlProperty("ID_GOS_CONTRACT")]
        public Guid IdGosContract
        { get; set; }

        /// <summary>
        /// Признак проводить ли ручной контроль соц. паспорта
        /// </summary>
        [DataProperty("GOS_CONTRACT_CHECK_CONTRACTS")]
        public bool GosContractCheckContracts
        { get; set; }

        #endregion

        #region Implementation of IGosContractDoc

        /// <summary>
        /// Id поставщика
        /// </summary>
        long IGosContractDoc.IdSupplier
        {
            // The gos contract supplier is taken from IdContractorTo, the receiving contractor,
            // not from IdContractor.
            get { return IdContractorTo; }
        }

        /// <summary>
        /// Тип документа
        /// </summary>
        GosContractDocType IGosContractDoc.GosContractDocType
        {
            get { return GosContractDocType.Production; }
        }

        /// <summary>
        /// Дата документа
        /// </summary>
        System.DateTime IGosContractDoc.DocDate
        {
            get { return Date; }
        }

        /// <summary>
        /// Строки документа
        /// </summary>
        List<IGosContractDocItem> IGosContractDoc.Items
        {
            get
            {
                // Each line is passed through as itself, typed as IGosContractDocItem.
                return _items.ConvertAll<IGosContractDocItem>(x => x);
            }
        }

        #endregion

        #region ProcessControl

        /// <summary>
        /// Recomputes the three sale totals as sums over the lines; an empty list gives 0 for each.
        /// Nothing in this class calls it, so the totals change only when a caller does.
        /// </summary>
        public void CalculateSummary()
        {
            SumSal = Items.Sum(i => i.SumSal);
            SVATSal = Items.Sum(i => i.SVATSal);
            SumSalWOVAT = Items.Sum(i => i.SumSalWOVAT);
        }

        #endregion

        #region Collections

        [XmlProperty("ITEM")]
        public ValidatableList<PRODUCTION_ITEM> Items
        {
            get { return _items; }
        }

        #endregion

        #region SeriesService

        /// <summary>
        /// Признак подкраски номеров серий в столбце &lt;Серия&gt;
        /// </summary>
        public bool IsGeneratedProductSeries
        { get; set; }

        /// <summary>
        /// Receives CostChanged from every line wired by InitItem, with the line as sender.
        /// </summary>
        public EventHandler CostChanged;

        public PRODUCTION()
        {
            _items = new ValidatableList<PRODUCTION_ITEM>(OnValidateItem);
            // Lets OnItemsChanged wire and renumber lines as the list reports additions, moves and
            // changes.
            _items.ListChanged += OnItemsChanged;
        }

        /// <summary>
        /// Генерация серии готового блюда
        /// </summary>
        /// <param name="item"></param>
        public void GenerateSeries(PRODUCTION_ITEM item)
        {
            // Best-before is refreshed even when series generation is off. It is the document date
            // with its time cut off, plus the line's days. For a document dated at 15:30 and
            // BestBeforeDays 3, the result is midnight three days after that date.
            item.BestBefore = Date.Date.AddDays(item.BestBeforeDays);

            if (!IsGeneratedProductSeries) return;

            // A null or empty mnemocode is replaced by fixed text meaning a new document, so
            // unsaved documents still get a readable series.
            var docSerieMnemo = string.IsNullOrEmpty(Mnemocode)
                                    ? "<Новый документ>"
                                    : Mnemocode;

            // IndexOf gives -1 for a line not yet in the list, which yields fixed text for a new
            // row; otherwise the number is 1-based. With mnemocode ABC and the line at index 2,
            // the series becomes ABC-3.
            var itemIndex = _items.IndexOf(item);
            var itemIndexStr = itemIndex < 0 ? "<Новая строка>" : (itemIndex + 1).ToString();

            item.SeriesNumber = docSerieMnemo + "-" + itemIndexStr;
        }

        /// <summary>
        /// Each delegate is set only when null. Calling this again on ItemChanged therefore keeps
        /// the existing wiring, and a line already wired elsewhere keeps forwarding there. The
        /// forwarders read this document's fields at call time and pass the line, not the original
        /// sender.
        /// </summary>
        private void InitItem(PRODUCTION_ITEM item)
        {
            if (item.ValidateCalculationCard == null)
                item.ValidateCalculationCard = delegate(object validationHandlerSender, ValidationArgs validationArgs)
                {
                    if (ValidateCalculationCard != null) ValidateCalculationCard(item, validationArgs);
                };

            if (item.ValidateLot == null)
                item.ValidateLot = delegate(object validationHandlerSender, ValidationArgs validationArgs)
                {
                    if (ValidateLot != null) ValidateLot(item, validationArgs);
                };

            if (item.CostChanged == null)
                item.CostChanged = delegate
                {
                    if (CostChanged != null)
                        CostChanged(item, EventArgs.Empty);
                };
        }

        /// <summary>
        /// Вызвать метод регенерации серии для указанной позиции
        /// </summary>
        /// <param name="item"></param>
        public void RaiseItemChanged(PRODUCTION_ITEM item)
        {
            // Calls OnItemsChanged directly instead of going through the list, so only this
            // document reacts and ListChanged subscribers are not notified. The item must already
            // be in Items, because the handler looks it up by the index found here.
            var index = _items.IndexOf(item);
            OnItemsChanged(_items, new ListChangedEventArgs(ListChangedType.ItemChanged, index));
        }

        private void OnItemsChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    {
                        var existedItem = _items[e.NewIndex];
                        InitItem(existedItem);
                        GenerateSeries(existedItem);
                        break;
                    }
                // A move needs no wiring, only a new series, because the 1-based position is part
                // of the series number.
                case ListChangedType.ItemMoved:
                    {
                        var existedItem = _items[e.NewIndex];
                        GenerateSeries(existedItem);
                        break;
                    }

                case ListChangedType.ItemChanged:
                    {
                        var existedItem = _items[e.NewIndex];
                        InitItem(existedItem);
                        GenerateSeries(existedItem);
                        break;
                    }
                // Removals, resets and property-descriptor changes need no work here. The
                // remaining lines are renumbered only if the list also reports their moves.
                case ListChangedType.Reset:
                case ListChangedType.ItemDeleted:
                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorDeleted:
                case ListChangedType.PropertyDescriptorChanged:
                    break;

                // Every named ListChangedType member is handled above, so this is reached only for
                // an undefined enum value.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion

        private void OnValidateItem(object sender, ValidationArgs e)
        {
            // Forwards with the document as sender, and does nothing while ValidateItem is null.
            if (ValidateItem != null) ValidateItem(this, e);
        }

        #region IBusinessObject Members

        public Guid RowGuid
        {
            get { return IdProductionGlobal; }
        }

        public long RowId
        {
            get { return 0; }
        }

        public string RowText
        {
            get { return Mnemocode; }
        }

        #endregion
    }
}

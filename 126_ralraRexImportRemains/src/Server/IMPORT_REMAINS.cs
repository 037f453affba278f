/*
 * Holds an opening-stock document: header fields plus a validatable list of lines, serializable
 * except for its contract grouping and its validation handler. A ListChanged subscription on the
 * lines keeps the lines grouped into contract documents by contract global id and supplier, with a
 * dictionary from each line to its group. KIZ validation checks a scanned GTIN against a set that
 * RefreshGtins rebuilds, and checks the number of scanned codes against the summed line
 * quantities. The labeling members report scanned versus ordered counts per line, and the XML
 * methods write the header and the lines, either together or separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.Pricing.Compilation;

namespace ralraRex.ImportRemains.Server
{
    /// <summary>
    /// остатки, вносимые при запуске
    /// </summary>
    [Serializable]
    public class IMPORT_REMAINS : IBusinessObject, IPricingEnvironment, IKizItemValidation, IKizLabeling
    {
        /// <summary>
        /// номер документа начального ввода остатков
        /// </summary>
        public long ID_IMPORT_REMAINS { get; set; }

        /// <summary>
        /// Глобальный Id документа
        /// </summary>
        public Guid ID_IMPORT_REMAINS_GLOBAL { get; set; }

        /// <summary>
        /// Id_прейскуранта. 
        /// </summary>
        public long ID_PRICING_PRICING_MODEL { get; set; }

        /// <summary>
        /// Mnemocode
        /// </summary>
        public string MNEMOCODE { get; set; }

        /// <summary>
        /// номер магазина
        /// </summary>
        private long id_store;

        /// <summary>
        /// The setter pushes the new store id into every existing contract group; a group created
        /// later copies ID_STORE when it is built, so all groups stay on the header's store.
        /// </summary>
        public long ID_STORE
        {
            get { return id_store; }
            set
            {
                id_store = value;
                foreach (ImportRemainsContractsDoc i in contractsDoc)
                {
                    i.IdStore = id_store;
                }
            }
        }

        /// <summary>
        /// идентификатор поставщика
        /// </summary>
        public long ID_CONTRACTOR { get; set; }

        /// <summary>
        /// Id_стеллажа. Глобальный идентификатор зоны хранения, которой принадлежит документ операций с товаром.
        /// Может принимать значение Guid.Empty
        /// </summary>
        public Guid ID_STORE_PLACE { get; set; }

        /// <summary>
        /// сумма в розничных ценах
        /// </summary>
        public decimal SUM_RETAIL { get; set; }

        /// <summary>
        /// сумма в закупочных ценах
        /// </summary>
        public decimal SUM_SUPPLIER { get; set; }

        /// <summary>
        /// сумма НДС в закупочных ценах
        /// </summary>
        public decimal SVAT_SUPPLIER { get; set; }

        /// <summary>
        /// сумма НДС в розничных ценах
        /// </summary>
        public decimal SVAT_RETAIL { get; set; }

        /// <summary>
        /// Id_оператора - глобальный идентификатор оператора, создавшего документ операций с товаром
        /// </summary>
        public long ID_USER { get; set; }

        /// <summary>
        /// состояние документа
        /// </summary>
        public string DOCUMENT_STATE { get; set; }

        /// <summary>
        /// дата создания документа
        /// </summary>
        public DateTime DOCUMENT_DATE { get; set; }

        /// <summary>
        /// дата модификации документа
        /// </summary>
        public DateTime DATE_MODIFIED { get; set; }

        /// <summary>
        /// комментарий
        /// </summary>
        public string COMMENT { get; set; }

        /// <summary>
        /// Глобальный идентификатор МОЛ
        /// </summary>
        public Guid ID_MOL { get; set; }

        /// <summary>
        /// Список записей из Import_Remains_Item
        /// </summary>
        public ValidatableList<IMPORT_REMAINS_ITEM> Items { get; private set; }

        /// <summary>
        /// External per-line validation handler that OnValidateItem forwards to; being
        /// NonSerialized, it is null after deserialization until it is assigned again.
        /// </summary>
        [NonSerialized]
        public ValidationHandler ValidateItem;

        /// <summary>
        /// Groups of lines sharing ID_CONTRACTS_GLOBAL and ID_SUPPLIER, paired with a line-to-group
        /// map; RefreshDocContracts keeps the two in step.
        /// </summary>
        [NonSerialized] private List<ImportRemainsContractsDoc> contractsDoc = new List<ImportRemainsContractsDoc>();
        [NonSerialized] private Dictionary<IMPORT_REMAINS_ITEM, ImportRemainsContractsDoc> itemsDocsDict = new Dictionary<IMPORT_REMAINS_ITEM, ImportRemainsContractsDoc>();

        /// <summary>
        /// Field initializers do not run on deserialization, so the NonSerialized collections are
        /// recreated here, empty; lines already in Items have no group until they are added or
        /// changed again.
        /// </summary>
        [OnDeserialized]
        private void OnDeserializedInitCollections(StreamingContext context)
        {
            contractsDoc = new List<ImportRemainsContractsDoc>();
            itemsDocsDict = new Dictionary<IMPORT_REMAINS_ITEM, ImportRemainsContractsDoc>();
        }

        public IMPORT_REMAINS() : this(null)
        {
        }

        public IMPORT_REMAINS(IEnumerable<IMPORT_REMAINS_ITEM> items)
        {
            // Lines passed to the constructor are added before the ListChanged subscription, so
            // they get no contract group or map entry at this point.
            Items = new ValidatableList<IMPORT_REMAINS_ITEM>(OnValidateItem);
            if (items != null)
                Items.AddRange(items);
            Items.ListChanged += OnItemsChanged;
        }

        #region Implementation of IDataObject

        /// <summary>
        /// Уникальный идентификатор семейства данных (или guid записи)
        /// </summary>
        public Guid RowGuid
        {
            get { return ID_IMPORT_REMAINS_GLOBAL; }
        }

        /// <summary>
        /// Числовой идентификатор записи
        /// </summary>
        public long RowId
        {
            get { return ID_IMPORT_REMAINS; }
        }

        /// <summary>
        /// Наименование записи
        /// </summary>
        public string RowText
        {
            // Display text is the mnemocode, " от ", and the date in day.month.four-digit-year
            // form.
            get { return string.Format("{0} от {1}", MNEMOCODE, DOCUMENT_DATE.ToString("dd.MM.yyyy")); }
        }

        #endregion

        #region Implementation of IPricingEnvironment

        /// <summary>
        /// Источник данных прейскурантов
        /// </summary>
        public PricingSourceType PricingSource
        {
            get { return PricingSourceType.Documented; }
        }

        #endregion

        #region Implementation of IKizItemValidation

        /// <summary>
        /// Distinct GTINs of the lines, rebuilt by RefreshGtins; the set is also the lock object
        /// shared with the validation code.
        /// </summary>
        readonly HashSet<string> _gtins = new HashSet<string>();

        /// <summary>
        /// Проверка данных "КиЗ"
        /// </summary>
        /// <param name="kizItem"></param>
        /// <returns></returns>
        KizItemValidation IKizItemValidation.Validate(KizItem kizItem)
        {
            // The one-argument overload validates the item as if the property were "GTIN".
            return GetKizItemGtinValidationMessage(kizItem, "GTIN");
        }

        KizItemValidation IKizItemValidation.Validate(KizItem kizItem, string propertyName)
        {
            return GetKizItemGtinValidationMessage(kizItem, propertyName);
        }

        private KizItemValidation GetKizItemGtinValidationMessage(KizItem kizItem, string propertyName)
        {
            string message = null;

            // A check runs only for a non-null item with a blank SSCC, the property "GTIN" and a
            // non-empty GTIN; any other case falls through to a warning with a null message.
            if (kizItem != null && string.IsNullOrWhiteSpace(kizItem.SSCC) && string.CompareOrdinal(propertyName, "GTIN") == 0 && !string.IsNullOrEmpty(kizItem.GTIN))
            {
                // This depends on _gtins being filled by RefreshGtins. Until it is called, every
                // GTIN is reported as missing from the document. The read takes the lock that
                // RefreshGtins holds.
                bool known;
                lock (_gtins)
                    known = _gtins.Contains(kizItem.GTIN);
                if (!known)
                {
                    message = string.Format("GTIN {0} отсутствует в документе", kizItem.GTIN);
                }
                else
                {
                    // Tag is read as (position, code) pairs of scanned codes; if it holds anything
                    // else, an empty sequence is used and the quantity check cannot fail.
                    var kizes = kizItem.Tag as IEnumerable<Tuple<int, KizItem>> ?? new Tuple<int, KizItem>[] {};

                    return SmartValidateQuantity(kizItem, kizes);
                }
            }

            return KizItemValidation.Warning(message);
        }

        private KizItemValidation SmartValidateQuantity(KizItem itemForValidation, IEnumerable<Tuple<int, KizItem>> kizes)
        {
            // Scanned codes with the same GTIN are ordered by position, and the line quantities
            // with that GTIN are summed. Example: lines total 2 and three codes are scanned at
            // positions 1, 2 and 3; the count 3 exceeds 2, so the code at index 2 fails the check
            // (2 > 1) while indexes 0 and 1 pass.
            var ordered = kizes.Where(w => string.CompareOrdinal(w.Item2.GTIN, itemForValidation.GTIN) == 0).OrderBy(o => o.Item1).Select(s => s.Item2).ToList();
            var quantity = Items.Where(w => string.CompareOrdinal(w.GTIN, itemForValidation.GTIN) == 0).Sum(s => s.QUANTITY);

            if (quantity < ordered.Count)
            {
                // A code missing from the ordered list gets index -1 and so never errors.
                var idx = ordered.ToList().IndexOf(itemForValidation);

                if (idx > quantity - 1)
                {
                    return KizItemValidation.Error(string.Format("Отсканированный КИЗ = {0} превышает количество товаров с GTIN = {1} в документе", itemForValidation.GTIN_SGTIN_SSCC, itemForValidation.GTIN));
                }
            }

            // When the quantity covers every scanned code, or this code lies within it, the result
            // is a warning with an empty message.
            return KizItemValidation.Warning(string.Empty);
        }

        #endregion

        #region IKizLabeling members

        /// <summary>
        /// Returns "scanned из quantity" for KIZ lines, both truncated to int: KizSum 3 and
        /// QUANTITY 5 give "3 из 5". Returns null for an index out of range or a non-KIZ line.
        /// </summary>
        public string GetLabel(int i)
        {
            var item = i >= 0 && i < Items.Count ? Items[i] : null;

            if (item == null || !item.IS_KIZ)
            {
                return null;
            }

            return string.Format("{0} из {1}", (int) item.KizSum, (int) item.QUANTITY);
        }

        public bool IsValid(int i)
        {
            var item = i >= 0 && i < Items.Count ? Items[i] : null;

            // True only when KizSum equals QUANTITY exactly; IS_KIZ is not checked here, so any
            // in-range line is judged the same way.
            return item != null && item.KizSum == item.QUANTITY;
        }

        #endregion

        /// <summary>
        /// Must be called after the lines change; the GTIN checks see only the set as it stood at
        /// the last call.
        /// </summary>
        public void RefreshGtins()
        {
            // The lock covers the rebuild; lookups in the validation code take it too.
            lock (_gtins)
            {
                _gtins.Clear();
                foreach (var item in Items)
                {
                    if (!_gtins.Contains(item.GTIN)) _gtins.Add(item.GTIN);
                }
            }
        }

        /// <summary>
        /// Получить документы договоров, к которым относится строка документа
        /// </summary>
        /// <param name="item">строка документа</param>
        /// <returns></returns>
        public ImportRemainsContractsDoc GetContractsDoc(IMPORT_REMAINS_ITEM item)
        {
            // The indexer throws KeyNotFoundException for a line with no group, for example one
            // added through the constructor or present before deserialization.
            return itemsDocsDict[item];
        }

        private void OnItemsChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // Each change is turned into a call to RefreshDocContracts for the affected line;
            // Reset empties only the group list, and the line-to-group map keeps its entries.
            switch (e.ListChangedType)
            {
                case System.ComponentModel.ListChangedType.Reset:
                    contractsDoc.Clear();
                    break;
                case System.ComponentModel.ListChangedType.ItemAdded:
                    RefreshDocContracts(Items[e.NewIndex], System.ComponentModel.ListChangedType.ItemAdded);
                    break;
                case System.ComponentModel.ListChangedType.ItemDeleted:
                    RefreshDocContracts(Items[e.NewIndex], System.ComponentModel.ListChangedType.ItemDeleted);
                    break;
                case System.ComponentModel.ListChangedType.ItemChanged:
                // A property-descriptor change is handled like an item change, so the line is
                // regrouped.
                case System.ComponentModel.ListChangedType.PropertyDescriptorChanged:
                    RefreshDocContracts(Items[e.NewIndex], System.ComponentModel.ListChangedType.ItemChanged);
                    break;
            }
        }

        /// <summary>
        /// First detaches the line from the map and from every group and drops groups left empty;
        /// for add or change it then files the line into a matching group. The detach step lets an
        /// edited contract or supplier move the line, and it keeps Dictionary.Add from throwing on
        /// a key that is already present.
        /// </summary>
        private void RefreshDocContracts(IMPORT_REMAINS_ITEM item, System.ComponentModel.ListChangedType e)
        {
            if (item == null) return;
            itemsDocsDict.Remove(item);
            foreach (ImportRemainsContractsDoc doc in contractsDoc)
            {
                doc.Items.Remove(item);
            }
            contractsDoc.RemoveAll(delegate(ImportRemainsContractsDoc doc) { return doc.Items.Count == 0; }); // пустые документы не нужны
            ImportRemainsContractsDoc docToAddItem;
            switch (e)
            {
                case System.ComponentModel.ListChangedType.ItemAdded:
                case System.ComponentModel.ListChangedType.ItemChanged:
                    // A group matches only when both the contract global id and the supplier equal
                    // the line's values.
                    docToAddItem = contractsDoc.Find(
                        delegate(ImportRemainsContractsDoc i) { return i.IdContractsGlobal == item.ID_CONTRACTS_GLOBAL && i.IdSupplier == item.ID_SUPPLIER; });
                    if (docToAddItem == null)
                    {
                        // подходящий документ не найден, добавим новый
                        docToAddItem = new ImportRemainsContractsDoc();
                        // A new group takes the document date and store from the header as they
                        // are now; only ID_STORE is pushed to existing groups later.
                        docToAddItem.DocDate = this.DOCUMENT_DATE;
                        docToAddItem.IdSupplier = item.ID_SUPPLIER;
                        docToAddItem.IdContractsGlobal = item.ID_CONTRACTS_GLOBAL;
                        docToAddItem.IdStore = this.ID_STORE;
                        // The group is added to the list before LoadContract runs on it.
                        contractsDoc.Add(docToAddItem);
                        docToAddItem.LoadContract();
                    }
                    //добавим строку к найденному или созданному документу
                    docToAddItem.Items.Add(item);
                    itemsDocsDict.Add(item, docToAddItem);
                    // Every add or change marks the target group for revalidation and clears its
                    // earlier errors.
                    docToAddItem.ValidationNeeded = true;
                    docToAddItem.Errors.Clear();
                    break;
            }
        }

        /// <summary>
        /// Forwards per-line validation from the list to the external handler; with no handler set,
        /// nothing happens.
        /// </summary>
        private void OnValidateItem(object sender, ValidationArgs e)
        {
            if (ValidateItem != null)
                ValidateItem(sender, e);
        }

        #region Методы преобразования в XML

        /// <summary>
        /// Сохранение данных в XMLNode
        /// </summary>
        /// <param name="root"></param>
        public void ToXml(XmlNode root)
        {
            // Writes the header fields, then one ITEM node per line holding that line's full XML.
            Utils.AddNode(root, "ID_IMPORT_REMAINS", ID_IMPORT_REMAINS);
            Utils.AddNode(root, "ID_IMPORT_REMAINS_GLOBAL", ID_IMPORT_REMAINS_GLOBAL);
            Utils.AddNode(root, "ID_STORE", ID_STORE);
            // A zero pricing model id is left out, so a reader finds no node rather than a 0.
            if (ID_PRICING_PRICING_MODEL != 0)
                Utils.AddNode(root, "ID_PRICING_PRICING_MODEL", ID_PRICING_PRICING_MODEL);
            Utils.AddNode(root, "ID_STORE_PLACE", ID_STORE_PLACE);
            Utils.AddNode(root, "SUM_RETAIL", SUM_RETAIL);
            Utils.AddNode(root, "SUM_SUPPLIER", SUM_SUPPLIER);
            Utils.AddNode(root, "SVAT_SUPPLIER", SVAT_SUPPLIER);
            Utils.AddNode(root, "SVAT_RETAIL", SVAT_RETAIL);
            Utils.AddNode(root, "ID_USER", ID_USER);
            Utils.AddNode(root, "DOCUMENT_STATE", DOCUMENT_STATE);
            Utils.AddNode(root, "DOCUMENT_DATE", DOCUMENT_DATE);
            Utils.AddNode(root, "DATE_MODIFIED", DATE_MODIFIED);
            Utils.AddNode(root, "COMMENT", COMMENT);
            Utils.AddNode(root, "ID_MOL", ID_MOL);
            if (Items != null)
            {
                XmlNode xmlItems;
                foreach (var item in Items)
                {
                    xmlItems = Utils.AddNode(root, "ITEM");
                    item.ToXml(xmlItems);
                }
            }
        }

        /// <summary>
        /// Перенос части вниз
        /// </summary>
        /// <param name="root"></param>
        /// <param name="bgn"></param>
        /// <param name="end"></param>
        public void ToXmlItem(XmlNode root, int bgn, int end)
        {
            // Writes lines bgn through end inclusive: bgn 0 and end 2 give three ITEM nodes. Both
            // bounds must be valid indexes into Items.
            if (Items == null) return;
            for (int i = bgn; i <= end; i++)
            {
                var xmlItems = Utils.AddNode(root, "ITEM");
                Items[i].ToXml(xmlItems);
            }
        }

        /// <summary>
        /// Перенос только шапки в верх
        /// </summary>
        /// <param name="root"></param>
        public void ToXmlHead(XmlNode root)
        {
            // Writes the same header fields as ToXml, so a field change must be made in both
            // places; lines are written with ToShortXml instead of the full form.
            Utils.AddNode(root, "ID_IMPORT_REMAINS", ID_IMPORT_REMAINS);
            Utils.AddNode(root, "ID_IMPORT_REMAINS_GLOBAL", ID_IMPORT_REMAINS_GLOBAL);
            Utils.AddNode(root, "ID_STORE", ID_STORE);
            if (ID_PRICING_PRICING_MODEL != 0)
                Utils.AddNode(root, "ID_PRICING_PRICING_MODEL", ID_PRICING_PRICING_MODEL);
            Utils.AddNode(root, "ID_STORE_PLACE", ID_STORE_PLACE);
            Utils.AddNode(root, "SUM_RETAIL", SUM_RETAIL);
            Utils.AddNode(root, "SUM_SUPPLIER", SUM_SUPPLIER);
            Utils.AddNode(root, "SVAT_SUPPLIER", SVAT_SUPPLIER);
            Utils.AddNode(root, "SVAT_RETAIL", SVAT_RETAIL);
            Utils.AddNode(root, "ID_USER", ID_USER);
            Utils.AddNode(root, "DOCUMENT_STATE", DOCUMENT_STATE);
            Utils.AddNode(root, "DOCUMENT_DATE", DOCUMENT_DATE);
            Utils.AddNode(root, "DATE_MODIFIED", DATE_MODIFIED);
            Utils.AddNode(root, "COMMENT", COMMENT);
            Utils.AddNode(root, "ID_MOL", ID_MOL);
            XmlNode xmlItems;
            foreach (var item in Items)
            {
                xmlItems = Utils.AddNode(root, "ITEM");
                item.ToShortXml(xmlItems);
            }
        }

        #endregion
    }
}

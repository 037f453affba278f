/*
 * Holds the acceptance act for an inter-firm movement, with header fields, a validatable list of
 * line items and XML output, and adds GTIN and KIZ checks against those items. RefreshGtins
 * rebuilds a private set of the GTINs found on the current items. The GTIN validation reads that
 * set, so RefreshGtins must run after items change, or checks use a stale set; before the first
 * call every GTIN is reported missing. For a known GTIN scanned without SSCC,
 * SmartValidateQuantity ranks the codes already scanned for that GTIN and rejects those past the
 * quantity on the document lines. GetLabel and IsValid report, per line, scanned codes against
 * quantity.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Markings;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using System.Linq;
using Newtonsoft.Json;

namespace ralraRex.InterfirmMoving.Server
{	
	/// <summary>
	/// With OptIn, Json.NET serializes only members marked with JsonProperty; the Serializable
	/// attribute applies to serializers that work on fields.
	/// </summary>
	[Serializable, JsonObject(MemberSerialization.OptIn)]
	public class INTERFIRM_MOVING_ACCEPTANCE_ACT : IBusinessObject, IKizItemValidation, IKizLabeling
	{
		long id_interfirm_moving_acceptance_act;
		Guid id_interfirm_moving_acceptance_act_global;
		string mnemocode;
		long id_store_from_main;
		long id_store_from_transit;
		long id_store_to_main;
		long id_store_to_transit;
		DateTime date;
		string document_state;
		string comment;
		long id_user;
		decimal sum_supplier;
	    decimal svat_supplier;
	    decimal sum_retail;
	    decimal svat_retail;
	    bool new_barcode;
        Guid id_interfirm_moving_global;
        string interfirm_moving_name;
        /// <summary>
        /// Readonly and created in the constructor with OnValidateItem as its callback, so the list
        /// and its validation wiring cannot be replaced.
        /// </summary>
        readonly ValidatableList<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM> fItems;
	    public ValidationHandler ValidateItem;

	    public ValidatableList<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM> Items { get { return fItems; } }
		

	    /// <summary>
	    /// GTIN cache filled only by RefreshGtins; it is also the lock object that guards every
	    /// access to it.
	    /// </summary>
	    readonly HashSet<string> _gtins = new HashSet<string>();

        public INTERFIRM_MOVING_ACCEPTANCE_ACT()
		{
            fItems = new ValidatableList<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM>(OnValidateItem);
		}

        /// <summary>
        /// Re-raises item validation with this act as sender; nothing happens when no handler is
        /// attached.
        /// </summary>
        private void OnValidateItem(object sender, ValidationArgs e)
        {
            if (ValidateItem != null)
                ValidateItem(this, e);
        }

	    /// <summary>
	    /// Writes the header in a fixed order, then one ITEM node per line; INTERFIRM_MOVING_NAME
	    /// is not written, and no node here is conditional.
	    /// </summary>
	    public void ToXml(XmlNode root)
		{
			Utils.AddNode(root, "ID_INTERFIRM_MOVING_ACCEPTANCE_ACT", ID_INTERFIRM_MOVING_ACCEPTANCE_ACT);
			Utils.AddNode(root, "ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL", ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL);
			Utils.AddNode(root, "MNEMOCODE", MNEMOCODE);
			Utils.AddNode(root, "ID_STORE_FROM_MAIN", ID_STORE_FROM_MAIN);
			Utils.AddNode(root, "ID_STORE_FROM_TRANSIT", ID_STORE_FROM_TRANSIT);
			Utils.AddNode(root, "ID_STORE_TO_MAIN", ID_STORE_TO_MAIN);
			Utils.AddNode(root, "ID_STORE_TO_TRANSIT", ID_STORE_TO_TRANSIT);
			Utils.AddNode(root, "DATE", DATE);
			Utils.AddNode(root, "DOCUMENT_STATE", DOCUMENT_STATE);
			Utils.AddNode(root, "COMMENT", COMMENT);
			Utils.AddNode(root, "ID_USER", ID_USER);
			Utils.AddNode(root, "SUM_SUPPLIER", SUM_SUPPLIER);
            Utils.AddNode(root, "SVAT_SUPPLIER", SVAT_SUPPLIER);
            Utils.AddNode(root, "SUM_RETAIL", SUM_RETAIL);
            Utils.AddNode(root, "SVAT_RETAIL", SVAT_RETAIL);
            Utils.AddNode(root, "NEW_BARCODE", NEW_BARCODE);
            Utils.AddNode(root, "ID_INTERFIRM_MOVING_GLOBAL", ID_INTERFIRM_MOVING_GLOBAL);

            foreach (INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM item in Items)
            {
                XmlNode nodeItem = Utils.AddNode(root, "ITEM");
                item.ToXml(nodeItem);
            }
            
		}
		
		public long ID_INTERFIRM_MOVING_ACCEPTANCE_ACT
		{
			get
			{
				return id_interfirm_moving_acceptance_act;
			}
			set
			{
				id_interfirm_moving_acceptance_act = value;
			}
		}

		public Guid ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL
		{
			get
			{
				return id_interfirm_moving_acceptance_act_global;
			}
			set
			{
				id_interfirm_moving_acceptance_act_global = value;
			}
		}

		public string MNEMOCODE
		{
			get
			{
				return mnemocode;
			}
			set
			{
				mnemocode = value;
			}
		}

		public long ID_STORE_FROM_MAIN
		{
			get
			{
				return id_store_from_main;
			}
			set
			{
				id_store_from_main = value;
			}
		}

		public long ID_STORE_FROM_TRANSIT
		{
			get
			{
				return id_store_from_transit;
			}
			set
			{
				id_store_from_transit = value;
			}
		}

		public long ID_STORE_TO_MAIN
		{
			get
			{
				return id_store_to_main;
			}
			set
			{
				id_store_to_main = value;
			}
		}

		public long ID_STORE_TO_TRANSIT
		{
			get
			{
				return id_store_to_transit;
			}
			set
			{
				id_store_to_transit = value;
			}
		}

		public DateTime DATE
		{
			get
			{
				return date;
			}
			set
			{
				date = value;
			}
		}

		public string DOCUMENT_STATE
		{
			get
			{
				return document_state;
			}
			set
			{
				document_state = value;
			}
		}

		public string COMMENT
		{
			get
			{
				return comment;
			}
			set
			{
				comment = value;
			}
		}

		public long ID_USER
		{
			get
			{
				return id_user;
			}
			set
			{
				id_user = value;
			}
		}

		public decimal SUM_SUPPLIER
		{
			get
			{
				return sum_supplier;
			}
			set
			{
				sum_supplier = value;
			}
		}

		public decimal SVAT_SUPPLIER
		{
			get
			{
				return svat_supplier;
			}
			set
			{
				svat_supplier = value;
			}
		}

		public decimal SUM_RETAIL
		{
			get
			{
				return sum_retail;
			}
			set
			{
				sum_retail = value;
			}
		}

		public decimal SVAT_RETAIL
		{
			get
			{
				return svat_retail;
			}
			set
			{
				svat_retail = value;
			}
		}

        public bool NEW_BARCODE
		{
			get
			{
				return new_barcode;
			}
			set
			{
				new_barcode = value;
			}
		}


        public Guid ID_INTERFIRM_MOVING_GLOBAL
        {
            get
            {
                return id_interfirm_moving_global;
            }
            set
            {
                id_interfirm_moving_global = value;
            }
        }

        /// <summary>
        /// Held in memory only; ToXml does not emit it.
        /// </summary>
        public string INTERFIRM_MOVING_NAME
        {
            get
            {
                return interfirm_moving_name;
            }
            set
            {
                interfirm_moving_name = value;
            }
        }

        #region IBusinessObject Members
    
        public Guid RowGuid
        {
            get { return ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL; }
        }

        public long RowId
        {
            get { return ID_INTERFIRM_MOVING_ACCEPTANCE_ACT; }
        }

        /// <summary>
        /// Same text shape as the movement document: mnemocode, "от", then the date as dd.MM.yyyy.
        /// </summary>
        public string RowText
        {
            get { return string.Format("{0} от {1}", MNEMOCODE, DATE.ToString("dd.MM.yyyy")); }
        }

        /// <summary>
        /// Clear and refill run under one lock, so a reader holding the same lock never sees a
        /// half-built set; items with a null GTIN add a null entry.
        /// </summary>
        public void RefreshGtins()
        {
            lock (_gtins)
            {
                _gtins.Clear();
                foreach (var item in Items)
                    if (!_gtins.Contains(item.GTIN))
                        _gtins.Add(item.GTIN);
            }
        }

        /// <summary>
        /// The single-argument check never reports a problem: it always returns a warning with a
        /// null message.
        /// </summary>
        KizItemValidation IKizItemValidation.Validate(KizItem kizItem)
        {
            return KizItemValidation.Warning(null);
        }

        KizItemValidation IKizItemValidation.Validate(KizItem kizItem, string propertyName)
        {
            return GetKizItemGtinValidationMessage(kizItem, propertyName);
        }

        /// <summary>
        /// The GTIN check applies only when the item is present, has no SSCC, the property name is
        /// exactly "GTIN" (ordinal, case-sensitive) and the item has a GTIN; in every other case a
        /// warning with a null message is returned.
        /// </summary>
        private KizItemValidation GetKizItemGtinValidationMessage(KizItem kizItem, string propertyName)
        {
            string msg = null;
            if (kizItem != null &&
                string.IsNullOrWhiteSpace(kizItem.SSCC) &&
                string.CompareOrdinal(propertyName, "GTIN") == 0 &&
                !string.IsNullOrEmpty(kizItem.GTIN))
            {
                // This read takes the lock that RefreshGtins holds.
                bool known;
                lock (_gtins)
                    known = _gtins.Contains(kizItem.GTIN);
                if (!known)
                {
                    // The GTIN is absent from the cached set, so the scan is reported as not
                    // belonging to this act.
                    msg = string.Format("GTIN {0} отсутствует в документе", kizItem.GTIN);
                }
                else
                {
                    // Tag is expected to carry (position, KizItem) pairs for the codes already
                    // scanned; anything else becomes an empty sequence, giving a saved count of
                    // zero, so the quantity check cannot fail.
                    var kizes = kizItem.Tag as IEnumerable<Tuple<int, KizItem>> ?? new Tuple<int, KizItem>[0];
                    return SmartValidateQuantity(kizItem, kizes);
                }
            }
            return KizItemValidation.Warning(msg);
        }

        private KizItemValidation SmartValidateQuantity(KizItem kizForValidation, IEnumerable<Tuple<int, KizItem>> kizes)
        {
            // Keeps only codes with the same GTIN, ordered by their position number, so the first
            // scanned code has index 0.
            List<KizItem> sortedKizes = kizes.Where(w => String.CompareOrdinal(w.Item2.GTIN, kizForValidation.GTIN) == 0)
                                             .OrderBy(o => o.Item1)
                                             .Select(s => s.Item2)
                                             .ToList();
            int kizsSavedOnServer = sortedKizes.Count;

            // Total QUANTITY across every line carrying this GTIN, possibly spread over several
            // lines.
            decimal quantityInOrder = Enumerable.Where(this.Items, w => String.CompareOrdinal(w.GTIN, kizForValidation.GTIN) == 0)
                                                .Sum(s => s.QUANTITY);

            // The line being scanned is located by matching its global item id to the code's
            // ID_DOCUMENT_ITEM; null when no line matches.
            var scannedItem = this.Items.Where(i => i.ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM_GLOBAL == kizForValidation.ID_DOCUMENT_ITEM)
                                    .FirstOrDefault();

            //суммируем количество товаров без GTIN ( только для той строки, где сканирование)
            if (scannedItem != null && String.IsNullOrWhiteSpace(scannedItem.GTIN))
                quantityInOrder += scannedItem.QUANTITY;

            // Example: lines total 2 for a GTIN and 3 codes are saved at indices 0, 1 and 2; 2 <
            // 3, and index 2 > 2 - 1, so only the third code gets the error. A code absent from
            // the list has index -1 and always passes.
            if (quantityInOrder < kizsSavedOnServer)
            {
                int indexOfKiz = sortedKizes.IndexOf(kizForValidation);
                if (indexOfKiz > quantityInOrder - 1)
                {
                    return KizItemValidation.Error(string.Format("Отсканированный КИЗ = {0} превышает количество товаров с GTIN = {1} в документе", kizForValidation.GTIN_SGTIN_SSCC, kizForValidation.GTIN));
                }
            }

            // Within quantity, or ranked inside the allowed count, the result is a warning with an
            // empty message.
            return KizItemValidation.Warning(string.Empty);
        }

        #endregion

        #region IKizLabeling Members

        /// <summary>
        /// Returns null for an index outside Items or a line that is not a KIZ line; otherwise
        /// "scanned из quantity" with both decimals truncated to int, e.g. KizSum 3 and QUANTITY
        /// 5.9 give "3 из 5".
        /// </summary>
        public string GetLabel(int i)
        {
            var item = i >= 0 && i < Items.Count ? Items[i] : null;
            if (item == null || !item.IS_KIZ) return null;
            return (int)item.KizSum + " из " + (int)item.QUANTITY;
        }

        /// <summary>
        /// False for an out-of-range index; otherwise true only when KizSum equals QUANTITY
        /// exactly, and IS_KIZ is not checked here, so a line with both at zero counts as valid.
        /// </summary>
        public bool IsValid(int i)
        {
            var item = i >= 0 && i < Items.Count ? Items[i] : null;
            return item != null && item.KizSum == item.QUANTITY;
        }

        #endregion
    }
}

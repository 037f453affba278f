/*
 * Input cheque for the discount calculation: header values plus four lists of items, cards,
 * insurance policies and programs. Each list setter replaces null with a new empty list, so
 * readers can iterate without null checks. The getters return the live list, so adding to it
 * changes the cheque itself.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.Discount2.BusinessObjects
{
    /// <summary>
    /// Чек для расчёта скидок: касса, документ-основание, позиции и предъявленные карты, полисы и
    /// программы.
    /// </summary>
    public class CHEQUEINFO
    {
        public Guid ID_CHEQUE_GLOBAL { get; set; }

        public long ID_CASH_REGISTER { get; set; }

        public DateTime CHEQUE_DATE { get; set; }

        public Guid ID_DOCUMENT_BASE_GLOBAL { get; set; }

        public long ID_TABLE_DATA_DOCUMENT_BASE { get; set; }

        /// <summary>
        /// All four lists start empty, and their setters keep them non-null.
        /// </summary>
        private List<CHEQUEINFO_ITEM> _items = new List<CHEQUEINFO_ITEM>();
        private List<DISCOUNT_CARD_ITEM> _cards = new List<DISCOUNT_CARD_ITEM>();
        private List<DISCOUNT_INSURANCE_POLICY_ITEM> _policies = new List<DISCOUNT_INSURANCE_POLICY_ITEM>();
        private List<DISCOUNT_PROGRAM_ITEM> _programs = new List<DISCOUNT_PROGRAM_ITEM>();

        public List<CHEQUEINFO_ITEM> Items
        {
            get { return _items; }
            // Assigning null installs a fresh empty list. Any other list is stored by reference,
            // not copied.
            set { _items = value ?? new List<CHEQUEINFO_ITEM>(); }
        }

        public List<DISCOUNT_CARD_ITEM> Discount_card_items
        {
            get { return _cards; }
            set { _cards = value ?? new List<DISCOUNT_CARD_ITEM>(); }
        }

        public List<DISCOUNT_INSURANCE_POLICY_ITEM> Discount_insurance_policy_items
        {
            get { return _policies; }
            set { _policies = value ?? new List<DISCOUNT_INSURANCE_POLICY_ITEM>(); }
        }

        public List<DISCOUNT_PROGRAM_ITEM> Discount_program_items
        {
            get { return _programs; }
            set { _programs = value ?? new List<DISCOUNT_PROGRAM_ITEM>(); }
        }
    }
}

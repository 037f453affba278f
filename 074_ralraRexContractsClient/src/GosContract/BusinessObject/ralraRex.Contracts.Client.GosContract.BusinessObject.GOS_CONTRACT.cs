/*
 * Models a state contract as a business object whose persisted fields carry DataProperty and
 * XmlProperty attributes; some carry only DataProperty and stay out of the XML form. The contract
 * owns a validatable list of goods lines, created once in the constructor. Validation events
 * raised by that list are forwarded to the ValidateItem handler assigned by the caller. GOODS_SUM
 * is derived from the goods lines, while SUMM is a separate stored amount. RowGuid, RowId and
 * RowText give IBusinessObject callers the contract's identity and display text.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Server;
using System;
using System.Diagnostics.CodeAnalysis;
using ralraRex.CommonEx.Base.Validation;
namespace ralraRex.Contracts.Client.GosContract.BusinessObject
{
    public class GOS_CONTRACT : IBusinessObject
    {
        private Guid id_gos_contract;
        [XmlProperty]
        [DataProperty]
        public Guid ID_GOS_CONTRACT
        {
            get { return id_gos_contract; }
            set { id_gos_contract = value; }
        }
        private string name;
        [DataProperty]
        [XmlProperty]
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }
        private long id_contractor;
        [DataProperty]
        [XmlProperty]
        public long ID_CONTRACTOR
        {
            get { return id_contractor; }
            set { id_contractor = value; }
        }
        private DateTime date;
        [DataProperty]
        [XmlProperty]
        public DateTime DATE
        {
            get { return date; }
            set { date = value; }
        }
        private DateTime start_date;
        [DataProperty]
        [XmlProperty]
        public DateTime START_DATE
        {
            get { return start_date; }
            set { start_date = value; }
        }
        private DateTime end_date;
        [DataProperty]
        [XmlProperty]
        public DateTime END_DATE
        {
            get { return end_date; }
            set { end_date = value; }
        }
        public decimal GOODS_SUM
        {
            get
            {
                decimal sum = 0;
                _goods.ForEach(g => sum += g.SUMM);
                return sum;
            }
        }
        private decimal summ;
        [DataProperty]
        [XmlProperty]
        public decimal SUMM
        {
            get { return summ; }
            set { summ = value; }
        }
        private string comment;
        [DataProperty]
        [XmlProperty]
        public string COMMENT
        {
            get { return comment; }
            set { comment = value; }
        }
        private DateTime date_deleted;
        [DataProperty]
        [XmlProperty]
        public DateTime DATE_DELETED
        {
            get { return date_deleted; }
            set { date_deleted = value; }
        }
        private string code;
        [XmlProperty]
        [DataProperty]
        public string CODE
        {
            get { return code; }
            set { code = value; }
        }
        private Guid id_task_program;
        [DataProperty]
        [XmlProperty]
        public Guid ID_TASK_PROGRAM
        {
            get { return id_task_program; }
            set { id_task_program = value; }
        }
        private bool balance;
        [DataProperty]
        [XmlProperty("BALANCE", false)]
        public bool BALANCE
        {
            get { return balance; }
            set { balance = value; }
        }
        private bool is_fictive;
        [DataProperty]
        [XmlProperty("IS_FICTIVE", false)]
        public bool IS_FICTIVE
        {
            get { return is_fictive; }
            set { is_fictive = value; }
        }
        private string lot_num;
        [XmlProperty]
        [DataProperty]
        public string LOT_NUM
        {
            get { return lot_num; }
            set { lot_num = value; }
        }
        private string protokol;
        [XmlProperty]
        [DataProperty]
        public string PROTOKOL
        {
            get { return protokol; }
            set { protokol = value; }
        }
        private DateTime protokol_date;
        [DataProperty]
        [XmlProperty]
        public DateTime PROTOKOL_DATE
        {
            get { return protokol_date; }
            set { protokol_date = value; }
        }
        private long id_contractor_lot_winner;
        [XmlProperty]
        [DataProperty]
        public long ID_CONTRACTOR_LOT_WINNER
        {
            get { return id_contractor_lot_winner; }
            set { id_contractor_lot_winner = value; }
        }
        /// <summary>
        /// The contract is identified by its Guid, so RowGuid returns the contract id and RowId
        /// below is always 0.
        /// </summary>
        public Guid RowGuid
        {
            get { return id_gos_contract; }
        }
        public long RowId
        {
            get { return 0; }
        }
        /// <summary>
        /// Display text is the contract name, which may be null if it was never set.
        /// </summary>
        public string RowText
        {
            get { return name; }
        }
        /// <summary>
        /// Readonly and built in the constructor, so it is never null. Goods has no setter, which
        /// means callers change the list's contents but cannot replace the list itself.
        /// </summary>
        private readonly ValidatableList<GOS_CONTRACT_GOODS> _goods;
        [XmlProperty("ITEM")]
        public ValidatableList<GOS_CONTRACT_GOODS> Goods
        {
            get { return _goods; }
        }
        /// <summary>
        /// Public delegate field that the caller assigns to receive validation results for goods
        /// lines; it may be assigned or changed after construction.
        /// </summary>
        public ValidationHandler ValidateItem;
        /// <summary>
        /// The list holds this method rather than the delegate. This lets ValidateItem be set later
        /// and still be used, and the null check makes validation a no-op when no handler is
        /// assigned.
        /// </summary>
        private void OnValidateItem(object sender, ValidationArgs e)
        {
            if(ValidateItem != null)
                ValidateItem(sender, e);
        }
        public GOS_CONTRACT()
        {
            _goods = new ValidatableList<GOS_CONTRACT_GOODS>(OnValidateItem);
        }
        /// <summary>
        /// Has only DataProperty, so this amount is not part of the XML form.
        /// </summary>
        private decimal add_sum;
        [DataProperty]
        public decimal ADD_SUM
        {
            get { return add_sum; }
            set { add_sum = value; }
        }
        /// <summary>
        /// Uses the same column name as GosContractFundingSource.Id, which links a contract to its
        /// funding source.
        /// </summary>
        private int id_gos_contract_funding_source;
        [XmlProperty("ID_GOS_CONTRACT_FUNDING_SOURCE")]
        [DataProperty("ID_GOS_CONTRACT_FUNDING_SOURCE")]
        public int ID_GOS_CONTRACT_FUNDING_SOURCE
        {
            get { return id_gos_contract_funding_source; }
            set { id_gos_contract_funding_source = value; }
        }
        [DataProperty]
        [XmlProperty]
        public bool REFERENT_PRICE { get; set; }
        /// <summary>
        /// These recipe and outgoing-invoice totals have only DataProperty and are not written to
        /// XML.
        /// </summary>
        [DataProperty]
        public decimal QUANTITY_BY_RECIPES { get; set; }
        [DataProperty]
        public decimal SUM_BY_RECIPES { get; set; }
        [DataProperty]
        public decimal QUANTITY_BY_INVOICE_OUT { get; set; }
        [DataProperty]
        public decimal SUM_BY_INVOICE_OUT { get; set; }
        [DataProperty]
        [XmlProperty]
        public Guid ID_GOS_CONTRACT_TYPE_GLOBAL { get; set; }
        [DataProperty]
        public bool IS_LGOTA { get; set; }
        long _taskProgramIdStore;
    }
}

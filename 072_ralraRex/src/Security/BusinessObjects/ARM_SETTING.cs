/*
 * Holds one ARM settings row for a user. The values sit in plain protected fields behind
 * upper-case properties named like columns; most are on/off switches, and two are ints. The row is
 * a child of USER_SETTINGS. USER_SETTINGS_DALC.ProcessSettings reads CanUse to choose between
 * saving and deleting the row, treats an ID_ARM_SETTING of 0 as not yet stored, and fills ID_USER
 * from the parent before inserting.
 */
using ralraRex.Interfaces;

namespace ralraRex.Security.BusinessObjects
{
	public class ARM_SETTING : BusinessObject 
	{
		/// <summary>
		/// Each field is exposed one-to-one by a property further down, with no checks on set.
		/// </summary>
		protected long	idUser;
		protected bool	printXReportOnSessionOpen;
		protected bool	printXReportOnSessionClose;
		protected bool	printYReportAfterXReport;
		protected bool	searchGoodBarcode;
		protected bool	searchGoodPrice;
		protected bool	searchGoodName;
		protected bool	searchDkBarcode;
		protected bool	selectDkFromList;
		protected bool	fillRecived;
		protected bool	removeSalePosition;
		protected bool	clearCheque;
		protected bool	combinedPay;
		/// <summary>
		/// One of only two int fields, with correctReturnCheque; the shown code places no range on
		/// either.
		/// </summary>
		protected int	saleCardQuantity;
		protected bool	groupGoodName;
		protected int	correctReturnCheque;
		protected bool	confirmationPayment;
		protected bool	confirmationRequisition;
		protected long	idArmSetting;
		protected bool	cashValidate;

		/// <summary>
		/// CanUse starts true, so a new row is saved unless a caller clears it; when it is false,
		/// ProcessSettings deletes the row and resets ID_ARM_SETTING to 0.
		/// </summary>
		private bool canUse = true;
		public bool CanUse { get { return canUse; } set { canUse = value; } }

		public ARM_SETTING()
		{
		}

		/// <summary>
		/// ProcessSettings copies this from the parent USER_SETTINGS only when the row is first
		/// inserted.
		/// </summary>
		public long ID_USER { get { return idUser; } set { idUser = value; } }
		public bool	PRINT_X_REPORT_ON_SESSION_OPEN { get { return printXReportOnSessionOpen; } set { printXReportOnSessionOpen = value; } }
		public bool	PRINT_X_REPORT_ON_SESSION_CLOSE { get { return printXReportOnSessionClose; } set { printXReportOnSessionClose = value; } }
		public bool	PRINT_Y_REPORT_AFTER_X_REPORT { get { return printYReportAfterXReport; } set { printYReportAfterXReport = value; } }
		public bool	SEARCH_GOOD_BARCODE { get { return searchGoodBarcode; } set { searchGoodBarcode = value; } }
		public bool	SEARCH_GOOD_PRICE { get { return searchGoodPrice; } set { searchGoodPrice = value; } }
        public bool SEARCH_GOOD_NAME { get { return searchGoodName; } set { searchGoodName = value; } }
        public bool SEARCH_DK_BARCODE { get { return searchDkBarcode; } set { searchDkBarcode = value; } }
        public bool SELECT_DK_FROM_LIST { get { return selectDkFromList; } set { selectDkFromList = value; } }
        public bool FILL_RECIVED { get { return fillRecived; } set { fillRecived = value; } }
        public bool REMOVE_SALE_POSITION { get { return removeSalePosition; } set { removeSalePosition = value; } }
        public bool CLEAR_CHEQUE { get { return clearCheque; } set { clearCheque = value; } }
        public bool COMBINED_PAY { get { return combinedPay; } set { combinedPay = value; } }
        public int SALE_CARD_QUANTITY { get { return saleCardQuantity; } set { saleCardQuantity = value; } }
        public bool GROUP_GOOD_NAME { get { return groupGoodName; } set { groupGoodName = value; } }
        public int CORRECT_RETURN_CHEQUE { get { return correctReturnCheque; } set { correctReturnCheque = value; } }
        public bool CONFIRMATION_PAYMENT { get { return confirmationPayment; } set { confirmationPayment = value; } }
        public bool CONFIRMATION_REQUISITION { get { return confirmationRequisition; } set { confirmationRequisition = value; } }
		/// <summary>
		/// 0 means the row is not stored yet; ProcessSettings writes the new id here after insert,
		/// and the parent takes this value from the first ARM row in its list.
		/// </summary>
		public long ID_ARM_SETTING { get { return idArmSetting; } set { idArmSetting = value; } }
		public bool CASH_VALIDATE { get { return cashValidate; } set { cashValidate = value; } }
    }
}

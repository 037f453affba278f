/*
 * Plain result holders returned by robot operations, each built around a result type. Diagnostic
 * and quantity results set a starting state in their constructors. The get-articles and pick-order
 * results start at their enum's default value. A quantity result links a lot to a total and to a
 * list of items, each pairing an amount with an optional expiration date.
 */
using System;
using System.Collections.Generic;
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Common.Interfaces;

namespace ralraRex.StockRobot.Common.Result
{
    public class GetArticlesResult : IGetArticlesResult
    {
        public GetArticlesResultType ResultType { get; set; }
    }

    public class DiagnosticResult : IDiagnosticResult
    {
        private DiagnosticResultType _resultType;

        public DiagnosticResultType ResultType
        {
            get { return _resultType; }
            set { _resultType = value; }
        }


        /// <summary>
        /// A new diagnostic result reports NotReady until the code that produces it sets another
        /// state.
        /// </summary>
        public DiagnosticResult()
        {
            ResultType = DiagnosticResultType.NotReady;
        }
    }

    public class PickOrderResult : IPickOrderResult
    {
        public PickOrderResultType ResultType { get; set; }
    }

	public class QuantityResult : IQuantityResult
	{
		private ILot _lot;
		private List<QuantityResultItem> _items;
		private decimal _quantity;
		private QuantityResultType _resultType;

		public ILot Lot
		{
			get { return _lot; }
			set { _lot = value; }
		}

	    public List<QuantityResultItem> Items
	    {
	        get { return _items; }
	        set { _items = value; }
	    }

	    public decimal Quantity
		{
			get { return _quantity; }
			set { _quantity = value; }
		}

		public QuantityResultType ResultType
		{
			get { return _resultType; }
			set { _resultType = value; }
		}

		/// <summary>
		/// Items starts as an empty list, so callers can add to it without a null check. ResultType
		/// starts as NotConnected, so a result that is never filled in reports no connection.
		/// </summary>
		public QuantityResult()
		{
            Items = new List<QuantityResultItem>();
			ResultType = QuantityResultType.NotConnected;
		}
	}

    /// <summary>
    /// Pairs an amount with an expiration date. The date is nullable so that stock with no known
    /// date can still be listed.
    /// </summary>
    public class QuantityResultItem
    {
        private DateTime? _expirationDate;

        private decimal _quantity;

        public DateTime? ExpirationDate
        {
            get { return _expirationDate; }
            set { _expirationDate = value; }
        }

        public decimal Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }
    }
}

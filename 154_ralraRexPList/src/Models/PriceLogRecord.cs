/*
 * Pairs a change-log record with the price-list item it recorded, and exposes the change time in
 * local time, the item's price with VAT and the user's display name; both inputs are required.
 */
using System;
using ralraRex.ChangeLog.Models;
using ralraRex.PList.Data.Models;

namespace ralraRex.PList.Models
{
	class PriceLogRecord
	{
		private readonly P_LIST_ITEM _item;
		private readonly LogRecord _logRecord;

		public PriceLogRecord(LogRecord logRecord, P_LIST_ITEM item)
		{
			if (logRecord == null)
				throw new ArgumentNullException("logRecord");
			if (item == null)
				throw new ArgumentNullException("item");

			_logRecord = logRecord;
			_item = item;
		}

		public DateTime Changed
		{
			// ToLocalTime converts a UTC or unspecified value, and returns a value whose Kind is
			// already Local unchanged.
			get { return _logRecord.ChangedLocalUtc.ToLocalTime(); }
		}

		public decimal Price
		{
			get { return _item.PRICE_WITH_VAT; }
		}

		public string User
		{
			get { return _logRecord.User.AppHumanName; }
		}
	}
}

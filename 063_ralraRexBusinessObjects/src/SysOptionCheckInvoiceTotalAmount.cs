/*
 * Maps an invoice total check option to XML attributes. Each string property wraps a typed
 * property marked XmlIgnore and converts on read and write, while StoreTypeList is written as Guid
 * elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ralraRex.MetaData.Core;

namespace ralraRex.BusinessObjects
{
	[XmlRoot("Value")]
	public class SysOptionCheckInvoiceTotalAmount
	{
		[XmlAttribute("IsEnabled")]
		public String IsEnabledString
		{
			get { return IsEnabled.ToString(); }
			// Only a case-insensitive "true" enables the option; any other text disables it.
			set { IsEnabled = value.Equals("true", StringComparison.InvariantCultureIgnoreCase); }
		}

		[XmlAttribute("Amount")]
		public String AllowedDiffString
		{
			// Decimal points become commas on write, so 0.005 is stored as 0,005 when the current
			// culture formats it with a point.
			get { return AllowedDiff.ToString().Replace(".", ","); }
			set { AllowedDiff = Utils.ParseDecimalCultureSafe(value); }
		}

		[XmlAttribute("Action")]
		public String ActionTypeString
		{
			get { return ActionType.ToString(); }
			set
			{
				CheckAmountActionType resultEnum;
				// An unrecognised name leaves ActionType at its previous value, which is Process
				// after construction.
				if (Enum.TryParse(value, true, out resultEnum))
				{
					ActionType = resultEnum;
				}
			}
		}

		[XmlIgnore]
		public Decimal AllowedDiff { get; set; }
		[XmlIgnore]
		public CheckAmountActionType ActionType { get; set; }
		[XmlIgnore]
		public Boolean IsEnabled { get; set; }

		[XmlArray("StoreTypeList"), XmlArrayItem("StoreType")]
		public List<Guid> StoreTypeList { get; set; }

		public SysOptionCheckInvoiceTotalAmount()
		{
			IsEnabled = false;
			AllowedDiff = 0.005m;
			ActionType = CheckAmountActionType.Process;
			StoreTypeList = new List<Guid>();
		}


	}
}

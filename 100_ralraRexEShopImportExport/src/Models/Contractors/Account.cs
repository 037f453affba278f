/*
 * Holds an account number and two Bank blocks, the account's own bank and its correspondent bank.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.Contractors
{
	public class Account
	{
		[XmlElement("НомерСчета")]
		public string Number { get; set; }

		[XmlElement("Банк")]
		public Bank BankBlock { get; set; }

		[XmlElement("БанкКорреспондент")]
		public Bank CorrespondentBankBlock { get; set; }
	}
}

/*
 * Event arguments that carry one document date in a read-write DocDate property.
 */
using System;

namespace ralraRex.Contracts.Client.PurchaseContractRebind
{
	public class DocDateEventArgs : EventArgs
	{
		private DateTime docDate;

		public DateTime DocDate
		{
			get{ return docDate;}
			set{ docDate = value;}
		}

		public DocDateEventArgs()
		{
		}
	}

}


/*
 * Carries the recipient and supplier ids, set at construction and not writable from outside.
 */
namespace ralraRex.Common.DigitalInvoice.Interfaces
{
	public class ParentContextData
	{
		public ParentContextData(long idRecipient, long idSupplier)
		{
			IdRecipient = idRecipient;
			IdSupplier = idSupplier;
		}

		public long IdRecipient { get; private set; }
		public long IdSupplier { get; private set; }
	}
}

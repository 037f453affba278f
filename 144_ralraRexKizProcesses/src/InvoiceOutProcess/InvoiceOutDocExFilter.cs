/*
 * Skips every document extension whose ActionId differs from the document type given at
 * construction.
 */
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Kiz.Processes.InvoiceOutProcess
{
	public class InvoiceOutDocExFilter
		: IDocExFilter
	{
		protected KizDocument document;
		protected int documentType;

		public InvoiceOutDocExFilter(int docType)
		{
			documentType = docType;
		}

		public virtual bool TrySkip(KizDocEx docEx)
		{
			return docEx.ActionId != documentType;
		}
	}
}

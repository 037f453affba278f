/*
 * Exposes document numbering and the recycle-document cleanup as business logic by passing each
 * call to its own DOCUMENT_DALC instance, which is also returned to the base class as the main
 * data accessor. GetNumber, CommitNumber and RollbackNumber share no state here, so pairing a
 * fetched number with a later commit or rollback is left to the caller.
 */
using System.Data.SqlClient;
using ralraRex.BusinessObjects;
using ralraRex.BusinessObjects.Documents;
using ralraRex.Server.Core.Provider;
using ralraRex.Common.ContextBound;
using ralraRex.Interfaces;
using ralraRex.Common;
using ralraRex.CommonEx;
using ralraRex.Dictionary.BusinessObjects;
using Newtonsoft.Json;

namespace ralraRex.Server.Core
{
	[DisplayNameEx("Документ")]
	[BLCategory("Документы")]
	public class DOCUMENT_BL : BusinessLogicBase
	{
		DOCUMENT_DALC dalc = new DOCUMENT_DALC();

		public string GetNumber(long tableId)
		{
			return dalc.GetNumber(tableId);
		}
		public void CommitNumber(string number)
		{
			dalc.CommitNumber(number);
		}
		public void RollbackNumber(string number)
		{
			dalc.RollbackNumber(number);
		}

		public override DALCBase mainDALC
		{
			get { return this.dalc; }
		}
		public void ClearRecycleDocuments()
		{
			dalc.ClearRecycleDocuments();
		}

	}
}

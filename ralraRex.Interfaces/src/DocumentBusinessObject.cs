using System;
using System.Collections;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// A document: a business object with a code, a state, lines (Items) and the stores it affects.
	/// DocumentType names the business logic that stores the document; TableData is the id of its
	/// table in the TABLE_DATA register.
	/// </summary>
	[Serializable]
	public abstract class DocumentBusinessObject : BusinessObject, IDocument
	{
		public abstract DateTime DATE_MODIFIED { get; set; }

		public abstract DateTime DATE_MODIFIED_STATE { get; set; }

		public abstract object Code { get; }

		public abstract string DocumentType { get; }

		public abstract IList Items { get; set; }

		public abstract EDocumentState State { get; set; }

		public abstract long TableData { get; }

		public abstract long[] storesAffected { get; }

		/// <summary>
		/// The lot movements of the document's lines, when its business logic loaded them.
		/// </summary>
		public IList LotMovements
		{
			get { return lotMovements; }
			set { lotMovements = value; }
		}

		private IList lotMovements;
	}
}

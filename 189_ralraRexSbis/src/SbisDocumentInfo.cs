// Written for the build: the class was missing from the first commit; members are those the SBIS
// calls fill and the status task and DocumentInfoForm read.
using System;
using System.Collections.Generic;

namespace ralraRex.Sbis
{
	/// <summary>
	/// Документ в СБИС: его идентификаторы, состояние и события.
	/// </summary>
	public class SbisDocumentInfo
	{
		private readonly List<SbisDocumentEvent> _events = new List<SbisDocumentEvent>();

		public Guid DocumentId { get; set; }
		public Guid SbisDocumentId { get; set; }
		public int DocumentStateId { get; set; }
		public string DocumentStateTitle { get; set; }

		public List<SbisDocumentEvent> Events
		{
			get { return _events; }
		}
	}
}

/*
 * Link row pairing an operational request's global id with a document's global id and an
 * ID_TABLE_DATA value.
 */
using System;

namespace ralraRex.Request.BusinessObjects
{
	public class REQUEST_OPERATIONAL_2_DOCUMENT
	{
		public Guid ID_REQUEST_OPERATIONAL_2_DOCUMENT_GLOBAL { get; set; }

		public Int64 ID_TABLE_DATA { get; set; }

		public Guid ID_DOCUMENT_GLOBAL { get; set; }

		public Guid ID_REQUEST_OPERATIONAL_GLOBAL { get; set; }
	}
}

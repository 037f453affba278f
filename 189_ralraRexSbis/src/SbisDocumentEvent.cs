/*
 * Holds one event's timestamp and name from a remote document's history.
 */
using System;
namespace ralraRex.Sbis
{
	public class SbisDocumentEvent
	{
		public DateTime Date { get; set; }
		public string Name { get; set; }
	}
}

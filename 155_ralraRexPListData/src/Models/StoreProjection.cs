/*
 * Row shape for a store linked to a price list, mapped from query aliases.
 */
using System;

namespace ralraRex.PList.Data.Models
{
	public class StoreProjection
	{
		public Guid Id { get; set; }
		public long IdStore { get; set; }
		public string StoreName { get; set; }
		public int Priority { get; set; }
		public bool IsDeleted { get; set; }
	}
}

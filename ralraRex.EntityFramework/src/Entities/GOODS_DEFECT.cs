/*
 * Entity Framework mapping of a table keyed by a global Guid, holding only that id and its
 * modification time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ralraRex.EntityFramework.Entities
{
	/// <summary>
	/// Забракованная серия товара (таб. GOODS_DEFECT).
	/// </summary>
	[Table("GOODS_DEFECT")]
	public class GOODS_DEFECT
	{
		[Key]
		public Guid ID_GOODS_DEFECT_GLOBAL { get; set; }

		public DateTime DATE_MODIFIED { get; set; }
	}
}

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ralraRex.EntityFramework.Entities
{
	/// <summary>
	/// Товар (таб. GOODS): the columns the services read and update through Entity Framework.
	/// </summary>
	[Table("GOODS")]
	public class GOODS
	{
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public long ID_GOODS { get; set; }

		public string GTIN { get; set; }

		public DateTime DATE_MODIFIED { get; set; }
	}
}

using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
	/// <summary>
	/// Industry requisite used at receipt level (1261) and item level (1260).
	/// </summary>
	public class ChequeBranchRequisite
	{
		#region ФОИВ

		/// <summary>
		/// Идентификатор ФОИВ
		/// </summary>
        [XmlExraData("1262", DataType.String)]
        public string IdFOIV { get; set; }

		/// <summary>
		/// Дата документа основания
		/// </summary>
        [XmlExraData("1263", DataType.String)]
        public string SourceDocumentDate { get; set; }

		/// <summary>
		/// Номер документа основания
		/// </summary>
        [XmlExraData("1264", DataType.String)]
        public string SourceDocumentNumber { get; set; }

		/// <summary>
		/// Значение отраслевого реквизита
		/// </summary>
        [XmlExraData("1265", DataType.String)]
        public string BranchRequisiteValue { get; set; }

		#endregion
	}
}

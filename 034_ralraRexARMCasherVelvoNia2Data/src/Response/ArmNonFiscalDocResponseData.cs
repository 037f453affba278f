/*
 * Carries the text of a non-fiscal document, mapped as a struct tagged 200003 with one string
 * field tagged NonFiscalText.
 */
namespace ralraRex.ARMCasher.VelvoNia._2.Data.Response
{
	using System;
	using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
	using global::ralraRex.KKMWrapper;

	[XmlExraData("200003", DataType.Struct)]
	[Serializable]
	public class ArmNonFiscalDocResponseData : ArmData
	{
		/// <summary>
		/// текст нефискального документа
		/// </summary>
		[XmlExraData("NonFiscalText", DataType.String)]
		public string NonFiscalText { get; set; }
	}
}

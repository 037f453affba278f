/*
 * Payload of a marking-code save response, tagged 200018, with one field tagged 2106 as Uint that
 * holds the goods check result.
 */
namespace ralraRex.ARMCasher.VelvoNia._2.Data.Response
{
	using System;
	using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

	[DataConverter.XmlExraData("200018", DataType.Struct)]
	[Serializable]
	public class ArmSaveMarkingCodeResponseData : ArmData
	{
		/// <summary>
		/// Результат проверки кода товара
		/// </summary>
		[DataConverter.XmlExraData("2106", DataType.Uint)]
		public int GoodsCheckResult { get; set; }
	}
}

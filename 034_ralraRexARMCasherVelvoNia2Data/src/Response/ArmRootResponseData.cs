/*
 * Empty payload type tagged root, for responses whose data has no fields.
 */
namespace ralraRex.ARMCasher.VelvoNia._2.Data.Response
{
	using System;
	using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
	using global::ralraRex.KKMWrapper;

	[XmlExraData("root", DataType.Struct)]
	[Serializable]
	public class ArmRootResponseData : ArmData
	{
	}
}

using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.ScalingRatio
{
	/// <summary>
	/// Opens a new unit of measure (for the goods of the list's filter, if it has one).
	/// </summary>
	public class ScalingRatioAdd : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			new ScalingRatioController(gridController).EditDialog(null, EEditMode.Add);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}
	}
}

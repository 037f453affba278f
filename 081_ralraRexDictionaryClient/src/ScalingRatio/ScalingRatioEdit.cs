using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.ScalingRatio
{
	/// <summary>
	/// Opens the selected unit of measure; a deleted one opens read-only.
	/// </summary>
	public class ScalingRatioEdit : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			new ScalingRatioController(gridController).EditDialog(new DataRowItem(gridController, row), EEditMode.Edit);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return row != null;
		}
	}
}

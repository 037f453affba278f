using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.ScalingRatio
{
	/// <summary>
	/// Opens a new unit of measure of the same goods, made from the selected one.
	/// </summary>
	public class ScalingRatioCopy : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			new ScalingRatioController(gridController).EditDialog(new DataRowItem(gridController, row), EEditMode.Copy);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return row != null;
		}
	}
}

using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.SyteTor.Server;
using ralraRex.MetaData.Server;
using System.Windows.Forms;

namespace ralraRex.SyteTor.Client 
{
	/// <summary>
	/// пересчет выбранных прайс листов
	/// </summary>
	public class RecalcSelectedPriceList : IPluginGridAction
	{
		/// <summary>
		/// выполнение плагина
		/// </summary>
		public void Execute(IGridController gridController, DataRow row)
		{
			SyteTorBl bl = new SyteTorBl();

				
            // The list is loaded from the selected grid row and recalculated on the calling thread
            // without a progress dialog, and without the Clean step done for a full run.
            var priceList = bl.LoadPriceList(new DataRowItem(gridController, row));
            var calculation = new SyteTorCalculation();
            calculation.Calculate(priceList);

            MessageBox.Show("Расчет завершен");
		}

		/// <summary>
		/// проверяем можно или нет переучитывать остатки и пересчитывать цены
		/// </summary>
		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Enabled whenever a row is selected; no other state is checked.
			return row != null;
		}

	}
}

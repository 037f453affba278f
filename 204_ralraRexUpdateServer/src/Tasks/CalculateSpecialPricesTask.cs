/*
 * Recalculates prices for every active price list. For each list it loads the remains, runs the
 * list's calculator over each item, saves the results and records the auto-calculation date. A
 * failure in one list is reported through Progress, and the loop moves on to the next. A failure
 * outside that loop is also only reported, so Execute never rethrows.
 */
using System;
using ralraRex.SyteTor.BusinessObject;
using ralraRex.SyteTor.Client;
using ralraRex.SyteTor.Server;


namespace ralraRex.UpdateServer.Tasks
{
	[Serializable]
	public class CalculateSpecialPricesTask : ITask
	{
		private readonly CalculateSpecialPricesTaskSettings _settings;

		public CalculateSpecialPricesTask(CalculateSpecialPricesTaskSettings settings)
		{
			_settings = settings;

		}

		public void Dispose()
		{
		}

		public void Execute()
		{
			try
			{
				var priceListBl = new SyteTorBl();
				OnProgress(new TaskProgressEventArgs("Загружаем собственные активные прайс-листы..."));
				var priceLists = priceListBl.LoadActivePriceLists();
				// No active lists means nothing to do and no further messages.
				if (priceLists.Count == 0)
					return;
				foreach (SyteTor.BusinessObject.SyteTor actualPriceList in priceLists)
				{
					try
					{
						OnProgress(new TaskProgressEventArgs("Загружаем остатки с собственных основных складов для прайс-листа [{0}]...", actualPriceList.Name));
						var remains = priceListBl.LoadRemains(actualPriceList.IdSyteTor);
						OnProgress(new TaskProgressEventArgs("Считаем цены по прайс-листу [{0}]", actualPriceList.Name));
						// One calculator per list is reused for all its items by setting
						// PricingItem before each CalcAllEntries.
						var calculator = SyteTorCalculation.GetCalculator(actualPriceList);
						foreach (SyteTorPricingItem item in remains)
						{
							calculator.PricingItem = item;
							calculator.CalcAllEntries();
						}
						OnProgress(new TaskProgressEventArgs("Сохраняем посчитанные цены по прайс-листу [{0}]...", actualPriceList.Name));
						priceListBl.SaveCalculated(actualPriceList, remains);
						OnProgress(new TaskProgressEventArgs("Сохраняем дату автоподсчета спеццен прайс-листа [{0}]...", actualPriceList.Name));
						// The date is saved only after the prices, so a list whose price save
						// fails keeps its old date.
						priceListBl.SaveLastAutoCalculationDate(actualPriceList.IdSyteTor);
					}
					catch (Exception ex)
					{
						OnProgress(new TaskProgressEventArgs("Не удалось обработать прайс-лист [{0}].\r\n{1}", actualPriceList.Name, ex.Message));
					}
				}
			}
			catch (Exception e) {
				OnProgress(new TaskProgressEventArgs(e.Message));
			}
		}

		public event Action<TaskProgressEventArgs> Progress;
		
		protected virtual void OnProgress (TaskProgressEventArgs e) {
			if (Progress != null) Progress(e);
		}



	}
}

/*
 * Recalculates prices for price lists. CalculateAll clears previous data, loads the active price
 * lists and passes each one to Calculate. Calculate loads the stock remains for one list, runs a
 * single calculator over every item and saves the whole list. Each stage raises a Progress event
 * with a formatted message. The plugin module runs CalculateAll on a ProgressDialog's background
 * worker and forwards those messages to the dialog. GetCalculator builds the calculator with a
 * resolver for linked pricing models, and each resolved model gets its own calculator over the
 * same price list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.SyteTor.BusinessObject;
using ralraRex.SyteTor.Server;

namespace ralraRex.SyteTor.Client
{
    /// <summary>
    /// Расчет цен по прайс-листам
    /// </summary>
    public class SyteTorCalculation
    {
        /// <summary>
        /// One business-layer instance serves the clean, load and save calls of every run of this
        /// object.
        /// </summary>
        readonly SyteTorBl _bl;

        /// <summary>
        /// Создание экземпляра
        /// </summary>
        public SyteTorCalculation()
        {
            _bl = new SyteTorBl();
        }

        /// <summary>
        /// Событие уведомления о ходе расчета
        /// </summary>
        public event EventHandler<SyteTorCalculationProgressEventArgs> Progress;

        /// <summary>
        /// оповещение пользователя о том, что идет расчет
        /// </summary>
        private void OnProgress(SyteTorCalculationProgressEventArgs e)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            EventHandler<SyteTorCalculationProgressEventArgs> handler = Progress;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Пересчитать цены по всем прайслистам
        /// </summary>
		public void CalculateAll()
        {
            OnProgress(new SyteTorCalculationProgressEventArgs("Очистка..."));
            // The clean runs before the count check, so it still happens when no active lists are
            // found and the method returns early.
            _bl.Clean();
            OnProgress(new SyteTorCalculationProgressEventArgs("Загружаем собственные активные прайс-листы..."));
            List<BusinessObject.SyteTor> priceLists = _bl.LoadActivePriceLists();
            if (priceLists.Count == 0)
                return;
            foreach (BusinessObject.SyteTor priceList in priceLists)
            {
                Calculate(priceList);
            }
        }

        /// <summary>
        /// Произвести пересчет цен в прайс-листе
        /// </summary>
        /// <param name="priceList"></param>
        public void Calculate(BusinessObject.SyteTor priceList)
        {
            OnProgress(new SyteTorCalculationProgressEventArgs("Загружаем остатки с собственных основных складов для прайс-листа [{0}]...", priceList.Name));
            // This same list instance is later passed to SaveCalculated, after the calculator has
            // processed each item.
            List<SyteTorPricingItem> pricingItems = _bl.LoadRemains(priceList.IdSyteTor);

            OnProgress(new SyteTorCalculationProgressEventArgs("Считаем цены по прайс-листу [{0}]", priceList.Name));
            
            
            // One calculator is built per price list and reused for all of its items. Only
            // PricingItem changes between iterations.
            SyteTorCalculator calculator = GetCalculator(priceList);
            foreach (var pricingItem in pricingItems)
            {
                // This must be set before CalcAllEntries, because the calculator's goods, store
                // and supplier properties read the current PricingItem.
                calculator.PricingItem = pricingItem;
                Logger.Info(string.Format("================================ Пересчет цены АПЛ ================================ " +
                            "\r\n                             ID_LOT_GLOBAL = {0}" +
                            "\r\n                             ID_GOODS = {1}", pricingItem.ID_LOT_GLOBAL, pricingItem.ID_GOODS));

				calculator.CalcAllEntries();
            }
            OnProgress(new SyteTorCalculationProgressEventArgs("Сохраняем посчитанные цены по прайс-листу [{0}]...", priceList.Name));
            _bl.SaveCalculated(priceList, pricingItems);
        }

        /// <summary>
        /// создание калькулятора для прайс-листа
        /// </summary>
        /// <param name="priceList">прайс-лист для которого создается калькулятор</param>
        /// <returns></returns>
        public static SyteTorCalculator GetCalculator(BusinessObject.SyteTor priceList)
        {
            // The id is captured by the resolver lambda, so dependent models are priced in an
            // environment for the same price list.
            long id = priceList.IdSyteTor;
            var model = priceList.IdPricingModel;
            var environment = new SyteTorPricingEnvironment(id);
            var calculator = new SyteTorCalculator(model, new Pricing.Compilation.LinkedPricingModels(model,
                                                                                                                        modelId=>
                                                                                                                            {
                                                                                                                                // Dependent calculators get null for linked models,
                                                                                                                                // so they have no resolver of their own.
                                                                                                                                SyteTorCalculator calc = new SyteTorCalculator(modelId, null);
                                                                                                                                calc.Init(new SyteTorPricingEnvironment(id));
                                                                                                                                return calc;
                                                                                                                            }));
            // Init runs after construction, with the environment created for this list.
            calculator.Init(environment);
            return calculator;
        }
    }

    /// <summary>
    /// Параметры сообщения о ходе расчета
    /// </summary>
    public class SyteTorCalculationProgressEventArgs : EventArgs
    {
        readonly string _message;

        /// <summary>
        /// Создание экземпляра
        /// </summary>
        /// <param name="message">Сообщение</param>
        /// <param name="args">Параметры форматирования</param>
        public SyteTorCalculationProgressEventArgs(string message, params object[] args)
        {
            // The message is formatted once, here. For example, "…[{0}]" with a list named A
            // becomes "…[A]". Braces in a message given no args make string.Format throw.
            _message = string.Format(message, args);
        }

        /// <summary>
        /// Сообщение
        /// </summary>
        public string Message
        {
            get { return _message; }
        }
    }

    /// <summary>
    /// Плагин для расчета цен по прайс-листу
    /// </summary>
    public class SyteTorCalculationModule : IPluginModule
    {
        /// <summary>
        /// выполнение плагина
        /// </summary>
        public void Execute()
        {
            SyteTorCalculation calculation = new SyteTorCalculation();

            // The dialog is disposed once ShowDialog returns.
            using (ProgressDialog progress = new ProgressDialog())
            {
                progress.Init("Расчет цен по прай листам", false, true);
                // DoWork runs on the worker thread and passes the BackgroundWorker as sender. A
                // new Worker hooks the calculation's Progress event and then runs CalculateAll.
                progress.DoWork += (sender, e) => new Worker((BackgroundWorker)sender, calculation).Run();
                progress.ShowDialog();
                
                // The completion message appears only when the dialog records no error from the
                // background work.
                if (progress.Error == null)
                    System.Windows.Forms.MessageBox.Show("Расчет завершен");
            }
        }

        private class Worker
        {
            readonly BackgroundWorker _worker;
            readonly SyteTorCalculation _calculation;

			public Worker(BackgroundWorker worker, SyteTorCalculation calculation)
            {
                _worker = worker;
                _calculation = calculation;
                // The subscription is made before Run, so every message CalculateAll raises is
                // forwarded.
                _calculation.Progress += OnProgress;
            }

            void OnProgress(object sender, SyteTorCalculationProgressEventArgs e)
            {
                // The percentage is always 0. The text travels as the user state for the dialog to
                // display.
                _worker.ReportProgress(0, e.Message);
            }

			public void Run()
			{
				_calculation.CalculateAll();
			}
        }
    }
}

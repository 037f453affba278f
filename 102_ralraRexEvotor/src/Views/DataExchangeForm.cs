/*
 * Runs data exchange between local data and the Evotor service: importing documents, exporting
 * products and deleting products, either for one selected store or device or for all of them.
 * UpdateConfuiguration loads the configuration and rebuilds the API client, exporter and importer,
 * but only when both the base address and the access token are non-blank. Every click handler
 * first checks the access token, single-target handlers then reject an empty selection, and each
 * one passes a task factory to OpenBusyForm, which runs it under a busy form with a fresh
 * cancellation source. The ValueChanged handlers keep the download period within one month, and
 * the extended section is shown only to admin users.
 */
using System;
using System.Windows.Forms;
using NLog;
using ralraRex.Controls;
using ralraRex.Evotor.Api;
using ralraRex.Evotor.Api.Interfaces;
using ralraRex.Evotor.Exchange;
using ralraRex.Evotor.Exchange.Interfaces;
using ralraRex.Evotor.Exchange.Managers;
using System.Threading;
using System.Threading.Tasks;
using ralraRex.Evotor.Exchange.Models;

namespace ralraRex.Evotor.Views
{
	public partial class DataExchangeForm : Form
	{
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Shared by the configuration and the exporter; accessKeyTextBox_Leave writes the token
		/// into it before the configuration is reloaded.
		/// </summary>
		private readonly IEvotorEnvironment evotorEnvironment = new EvotorEnvironment();
		private readonly IEvotorConfiguration configuration;

		/// <summary>
		/// Replaced on each OpenBusyForm call, so a cancel request always reaches the source of the
		/// operation currently running.
		/// </summary>
		private CancellationTokenSource cancellationTokenSource;

		/// <summary>
		/// Stays null until UpdateConfuiguration finds both a base address and an access token; a
		/// later call that finds either blank leaves the previous instances in place.
		/// </summary>
		private IEvotorExporter evotorExporter;
		private IEvotorImporter evotorImporter;


		public DataExchangeForm()
		{
			InitializeComponent();

			extendedDataExchangeGroupBox.Visible = MetaData.Client.SecurityContextEx.Context.User.Is_admin;

			configuration = new DatabaseEvotorConfiguration(evotorEnvironment);

			// Must follow the configuration assignment, because it calls configuration.Load.
			UpdateConfuiguration();

			accessKeyTextBox.Text = configuration.AccessToken;

			InitializeDateTimePickers();

			// Setting the index raises SelectedIndexChanged, which sets the selector to stores and
			// clears its selection.
			downloadComboBox.SelectedIndex = 0;
		}

		private void InitializeDateTimePickers()
		{
			// On the 15th of a month this gives the 16th of the previous month through the 15th,
			// the widest window IsPeriodValid accepts.
			periodFromDateTimePicker.Value = DateTime.Now.Date.AddMonths(-1).AddDays(1);
			periodToDateTimePicker.Value = DateTime.Now.Date;

			periodFromDateTimePicker.MinDate = DateTime.Now.Date.AddMonths(-6).AddDays(1);
			periodToDateTimePicker.MinDate = DateTime.Now.Date.AddMonths(-5);
		}

		private void OpenBusyForm(Func<CancellationToken, Task> exchangeMethod, string caption)
		{
			// Any exception, whether thrown by the factory or rethrown from a faulted task, is
			// logged and shown here and not propagated, so the callers go on to log their
			// completion line either way.
			using (var busyForm = BusyForm.BeginBusy(false, false))
			{
				// The lambda reads the field only when cancel is requested, so subscribing before
				// the source is created still reaches it.
				busyForm.Canceling += form => cancellationTokenSource.Cancel();

				cancellationTokenSource = new CancellationTokenSource();

				busyForm.Caption = caption;

				try
				{
					var task = exchangeMethod(cancellationTokenSource.Token);

					busyForm.Wait(task, this);

                    if (task.IsFaulted && task.Exception != null)
                    {
                        // Rethrows the task's AggregateException, so the message box shows its
                        // message rather than the inner exception's.
                        throw task.Exception;
                    }
				}
				catch (Exception ex)
				{
					logger.Error(ex);

					MessageBox.Show(ex.Message, "Ошибка!", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		#region Обработчики событий

		#region Обмен данными

		private void exchangeAllButton_Click(object sender, EventArgs e)
		{
			if (IsAccessTokenNullOrWhiteSpace()) return;

			logger.Info($"Обмен данными для всех складов Эвотор");

			// Null dates are passed to the import. The continuation calls t.Wait(token) so that an
			// import failure is rethrown, which skips the export and faults the returned task;
			// passing token to ContinueWith also cancels the continuation if cancellation comes
			// first.
			OpenBusyForm(token =>
													evotorImporter.DocumentImportAsync(null, null, token)
																				.ContinueWith(t =>
																												{
																													t.Wait(token);

																													evotorExporter.ProductExportAsync(false, true, configuration.MaxProductsCount, token).Wait(token);
																												}, token),
													"Обмен данными для всех складов");

			logger.Info($"Обмен данными для всех складов Эвотор завершен");
		}

		private void exchangeButton_Click(object sender, EventArgs e)
		{
			if (IsAccessTokenNullOrWhiteSpace()) return;

			// Guid.Empty means nothing is selected, and IsStoreOrDeviceValid rejects it with a
			// message.
			var storeId = exchangeMetaPlaginDictonarySelectControl.Guid;

			if (!IsStoreOrDeviceValid(storeId)) return;

			logger.Info("Обмен данными для склада Эвотор. ID_EVOTOR_STORE = {0}", storeId);

			OpenBusyForm(token =>
													evotorImporter.DocumentImportAsync(storeId, null, null, null, token)
																				.ContinueWith(t =>
																												{
																													t.Wait(token);

																													evotorExporter.ProductExportAsync(storeId, false, true, configuration.MaxProductsCount, token).Wait(token);
																												}, token),
													"Обмен данными");

			logger.Info("Обмен данными для склада Эвотор завершен. ID_EVOTOR_STORE = {0}", storeId);
		}

		#endregion

		#region Выгрузка данных
		
		private void uploadAllButton_Click(object sender, EventArgs e)
		{
			if (IsAccessTokenNullOrWhiteSpace()) return;

			logger.Info($"Выгрузка товаров для всех складов Эвотор");

			OpenBusyForm(token => evotorExporter.ProductExportAsync(false, true, configuration.MaxProductsCount, token), "Выгрузка данных для всех складов");

			logger.Info($"Выгрузка товаров для всех складов Эвотор завершена");
		}

		private void uploadButton_Click(object sender, EventArgs e)
		{
			if (IsAccessTokenNullOrWhiteSpace()) return;

			var storeId = uploadMetaPlaginDictonarySelectControl.Guid;

			if (!IsStoreOrDeviceValid(storeId)) return;

			logger.Info("Выгрузка товаров для склада Эвотор. ID_EVOTOR_STORE = {0}", storeId);

			OpenBusyForm(token => evotorExporter.ProductExportAsync(storeId, false, true, configuration.MaxProductsCount, token), "Выгрузка данных");

			logger.Info("Выгрузка товаров для склада Эвотор завершена. ID_EVOTOR_STORE = {0}", storeId);
		}

		private void deleteAllButton_Click(object sender, EventArgs e)
		{
			if (IsAccessTokenNullOrWhiteSpace()) return;

			logger.Info($"Очистка товаров для всех складов Эвотор");

			OpenBusyForm(token => evotorExporter.ProductDeleteAsync(token), "Очистка данных для всех складов");

			logger.Info($"Очистка товаров для всех складов Эвотор завершена");
		}

		private void deleteButton_Click(object sender, EventArgs e)
		{
			if (IsAccessTokenNullOrWhiteSpace()) return;

			// Uses the upload selector, because the delete button sits in the same group as
			// upload, so both act on the same selected store.
			var storeId = uploadMetaPlaginDictonarySelectControl.Guid;

			if (!IsStoreOrDeviceValid(storeId)) return;

			logger.Info("Очистка товаров для склада Эвотор. ID_EVOTOR_STORE = {0}", storeId);

			OpenBusyForm(token => evotorExporter.ProductDeleteAsync(storeId, token), "Очистка данных");

			logger.Info("Очистка товаров для склада Эвотор завершена. ID_EVOTOR_STORE = {0}", storeId);
		}

		#endregion

		#region Загрузка документов
		
		private void downloadAllButton_Click(object sender, EventArgs e)
		{
			if (IsAccessTokenNullOrWhiteSpace()) return;

			var dateFrom = periodFromDateTimePicker.Value.Date;
			// The end is moved to midnight of the next day, so an end date of the 15th gives the
			// 16th at 00:00.
			var dateTo = periodToDateTimePicker.Value.Date.AddDays(1);

			logger.Info($"Загрузка документов для всех складов Эвотор");

			OpenBusyForm(token => evotorImporter.DocumentImportAsync(dateFrom, dateTo, token), "Загрузка документов");

			logger.Info($"Загрузка документов для всех складов Эвотор завершена");
		}

		private void downloadButton_Click(object sender, EventArgs e)
		{
			if (IsAccessTokenNullOrWhiteSpace()) return;

			var pluginGuid = downloadMetaPlaginDictonarySelectControl.Guid;

			if (!IsStoreOrDeviceValid(pluginGuid)) return;

			var storeId = Guid.Empty;
			var deviceId = Guid.Empty;

			switch (downloadMetaPlaginDictonarySelectControl.PluginMnemocode)
			{
				case "EVOTOR_STORE":
					storeId = pluginGuid;
					break;

				case "EVOTOR_DEVICE":
					deviceId = pluginGuid;

					var device = new DeviceDataManager().GetById(deviceId);

					var store = new StoreDataManager().GetByExternalId(device.StoreExternalId);

					storeId = store.Id;

					break;
			}

			var dateFrom = periodFromDateTimePicker.Value.Date;
			var dateTo = periodToDateTimePicker.Value.Date.AddDays(1);

			logger.Info("Загрузка документов для склада/кассы Эвотор. ID_EVOTOR_STORE = {0}, ID_EVOTOR_DEVICE = {1}", storeId, deviceId);

			OpenBusyForm(token => evotorImporter.DocumentImportAsync(storeId, deviceId == Guid.Empty ? null : (Guid?)deviceId, dateFrom, dateTo, token), "Загрузка документов");

			logger.Info("Загрузка документов для склада/кассы Эвотор завершена. ID_EVOTOR_STORE = {0}, ID_EVOTOR_DEVICE = {1}", storeId, deviceId);
		}

		#endregion

		#endregion

		private static bool IsStoreOrDeviceValid(Guid id)
		{
			if (id == Guid.Empty)
			{
				MessageBox.Show("Не выбраны склад или касса", "Ошибка!", MessageBoxButtons.OK, MessageBoxIcon.Error);

				return false;
			}

			return true;
		}

		/// <summary>
		/// Valid when From ≤ To ≤ From + 1 month − 1 day. From the 31st of a month that is followed
		/// by a 30-day month, AddMonths clamps to the 30th, so the latest allowed end is the 29th.
		/// </summary>
		private bool IsPeriodValid()
		{
			return periodToDateTimePicker.Value.Date >= periodFromDateTimePicker.Value.Date &&
						 periodToDateTimePicker.Value.Date <= periodFromDateTimePicker.Value.Date.AddMonths(1).AddDays(-1);
		}

		private void accessKeyTextBox_Leave(object sender, EventArgs e)
		{
			var accessKey = accessKeyTextBox.Text;
			
			// A blank box is ignored, so clearing it keeps the previously stored token.
			if (string.IsNullOrWhiteSpace(accessKey)) return;

			evotorEnvironment.SetValue("AccessToken", accessKey);

			UpdateConfuiguration();
		}

		private void UpdateConfuiguration()
		{
			configuration.Load();

			if (string.IsNullOrWhiteSpace(configuration.BaseAddress) || string.IsNullOrWhiteSpace(configuration.AccessToken)) return;
			
			// The exporter and importer share this single API client.
			var evotorApi = new EvotorApiV1(configuration.BaseAddress, configuration.AccessToken);

			evotorExporter = new EvotorExporter(evotorApi, new ProductDataManager(), new StoreDataManager(), evotorEnvironment);

			evotorImporter = new EvotorImporter(evotorApi, new StoreDataManager(), new DeviceDataManager(), new EmployeeDataManager(),
			                                    new ProductDataManager(), new DocumentDataManager(), new SessionDataManager(),
			                                    new Cheque.Server.CASH_SESSION_BL(), new Cheque.Server.CHEQUE2_BL());
		}

		private void periodFromDateTimePicker_ValueChanged(object sender, EventArgs e)
		{
			if (IsPeriodValid()) return;

			// The end date is pulled to From + 1 month − 1 day, capped at MaxDate. Setting it
			// raises periodToDateTimePicker_ValueChanged, which then finds the period valid and
			// returns.
			var periodTo = periodFromDateTimePicker.Value.Date.AddMonths(1).AddDays(-1);

			periodToDateTimePicker.Value = periodTo <= periodToDateTimePicker.MaxDate ? periodTo : periodToDateTimePicker.MaxDate;
		}

		private void periodToDateTimePicker_ValueChanged(object sender, EventArgs e)
		{
			if (IsPeriodValid()) return;

			// The mirror of the From handler: the start date moves to To − 1 month + 1 day,
			// floored at MinDate. For an end on the 15th, the start becomes the 16th of the
			// previous month.
			var periodFrom = periodToDateTimePicker.Value.Date.AddMonths(-1).AddDays(1);

			periodFromDateTimePicker.Value = periodFrom >= periodFromDateTimePicker.MinDate ? periodFrom : periodFromDateTimePicker.MinDate;
		}

		private void downloadComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (downloadComboBox.SelectedIndex)
			{
				case 0:
					downloadMetaPlaginDictonarySelectControl.PluginMnemocode = "EVOTOR_STORE";
					break;

				case 1:
					downloadMetaPlaginDictonarySelectControl.PluginMnemocode = "EVOTOR_DEVICE";
					break;
			}

			// Clearing the selection keeps a Guid picked under one mnemocode from being read as
			// the other kind.
			downloadMetaPlaginDictonarySelectControl.Guid = Guid.Empty;
		}

		/// <summary>
		/// Returns true after showing an error. It reads the token from the loaded configuration,
		/// not from the text box, so a typed key counts only after accessKeyTextBox_Leave has
		/// stored it and reloaded the configuration.
		/// </summary>
		private bool IsAccessTokenNullOrWhiteSpace()
		{
			if (configuration != null && !string.IsNullOrWhiteSpace(configuration.AccessToken)) return false;

			MessageBox.Show("Не задан ключ доступа", "Ошибка!", MessageBoxButtons.OK, MessageBoxIcon.Error);

			return true;
		}
	}
}

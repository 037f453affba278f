/*
 * Uploads delivery lists, online-store orders and interfirm movings to an FTP host as plain text,
 * and writes the connection settings to an XML file. The constructor attaches credentials only
 * when both login and password are non-blank. It then probes the host, so an unreachable host
 * makes construction throw. Each export method returns early on empty input. Otherwise it writes
 * one value per line and appends the text to a file named by the current local time to the second,
 * with a prefix or suffix per kind.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ralraRex.DeliveryList.Interfaces.ExportToCourier.Models;
using ralraRex.MetaData.Core;
using ralraRex.Messaging;
using NLog;

namespace ralraRex.DeliveryList.Data.DataManagers.ExportToCourier.Exporters
{
	public class FtpExporter : IExporterToCourier
	{
		private static readonly ILogger Logger = LogManager.GetLogger(typeof(FtpExporter).ExplainName());
		private readonly string _host;
		private readonly string _login;
		private readonly string _password;

		/// <summary>
		/// Shared by every upload; its credentials are set once in the constructor.
		/// </summary>
		private readonly WebClient _client = new WebClient();

		public FtpExporter(string host, string login, string password)
		{
			_host = host;
			_login = login;
			_password = password;

			if (!string.IsNullOrWhiteSpace(_login) && !string.IsNullOrWhiteSpace(_password))
			{
				_client.Credentials = new NetworkCredential(_login, _password);
			}
			CheckConnection();
		}

		/// <summary>
		/// _host must be an ftp URI, since the request is cast to FtpWebRequest. Any failure,
		/// including that cast, is logged and rethrown.
		/// </summary>
		private void CheckConnection()
		{
			try
			{
				Logger.Debug("Проверка соединения с хостом {0}", _host);
				var request = (FtpWebRequest) WebRequest.Create(_host);
				if (!string.IsNullOrWhiteSpace(_login) && !string.IsNullOrWhiteSpace(_password))
				{
					request.Credentials = new NetworkCredential(_login, _password);
				}
				request.Method = "LIST";
				var response = (FtpWebResponse) request.GetResponse();
				Logger.Debug("Получен ответ от хоста: {0}", response.StatusDescription);
				response.Close();
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
				throw;
			}
		}

		/// <summary>
		/// Each list takes six lines with no separator. Dates use the invariant format,
		/// month/day/year with 24-hour time.
		/// </summary>
		private string ConvertToString(IEnumerable<IDeliveryListProjection> lists)
		{
			var result = new StringBuilder();
			foreach (var sheet in lists)
			{
				result.AppendLine(sheet.Number);
				result.AppendLine(sheet.Date.ToString(CultureInfo.InvariantCulture));
				result.AppendLine(sheet.CourierName);
				result.AppendLine(sheet.DocumentDate.ToString(CultureInfo.InvariantCulture));
				result.AppendLine(sheet.DocumentNumber);
				result.AppendLine(sheet.DocumentBarcode);
			}
			return result.ToString();
		}

		/// <summary>
		/// Each document takes sixteen lines in fixed order. A null string yields an empty line, so
		/// positions stay aligned. GoodsSum uses the invariant culture (decimal point '.'), while
		/// GoodsQuantity uses the current culture.
		/// </summary>
		private string ConvertToString(IEnumerable<IDeliveryListDocumentProjection> documents)
		{
			var result = new StringBuilder();
			foreach (var order in documents)
			{
				result.AppendLine(order.Number);
				result.AppendLine(order.Date.ToString(CultureInfo.InvariantCulture));
				result.AppendLine(order.Barcode);
				result.AppendLine(order.EntranceInfo);
				result.AppendLine(order.Status);
				result.AppendLine(order.ClientName);
				result.AppendLine(order.ClientPhone);
				result.AppendLine(order.DeliveryDate.ToString(CultureInfo.InvariantCulture));
				result.AppendLine(order.DeliveryTimeInterval);
				result.AppendLine(order.District);
				result.AppendLine(order.Address);
				result.AppendLine(order.GoodsName);
				result.AppendLine(order.GoodsVat);
				result.AppendLine(order.GoodsQuantity.ToString());
				result.AppendLine(order.GoodsSum.ToString(CultureInfo.InvariantCulture));
				result.AppendLine(order.PaymentType);
			}
			return result.ToString();
		}

		public void ExportLists(IList<IDeliveryListProjection> lists)
		{
			if (!lists.Any())
			{
				Logger.Info("Нет новых экспедиционных листов");
				return;
			}
			Logger.Info("Найдены новые документы. Экспорт экспедиционных листов начинается.");
			// For example "ML_" plus yyyyMMddHHmmss plus ".txt". With AppendFile, two exports in
			// the same second add to one file. The host should end with '/', otherwise Uri
			// resolution replaces its last path segment.
			var filename = $"ML_{DateTime.Now:yyyyMMddHHmmss}.txt";
			var url = new Uri(new Uri(_host), filename);
			_client.UploadString(url, WebRequestMethods.Ftp.AppendFile, ConvertToString(lists));
			Logger.Info("Экспорт экспедиционных листов закончился.");
		}

		public void ExportOrders(IList<IDeliveryListDocumentProjection> orders)
		{
			if (!orders.Any())
			{
				Logger.Info("Нет новых заказов интернет-магазина");
				return;
			}
			Logger.Info("Найдены новые документы. Экспорт заказов интернет-магазина начинается.");
			// Orders files carry only the timestamp, which keeps them apart from the "ML_" and
			// "_al" names.
			var filename = $"{DateTime.Now:yyyyMMddHHmmss}.txt";
			var url = new Uri(new Uri(_host), filename);
			_client.UploadString(url, WebRequestMethods.Ftp.AppendFile, ConvertToString(orders));
			Logger.Info("Экспорт заказов интернет-магазина закончился.");
		}

		public void ExportInerfirmMovings(IList<IDeliveryListDocumentProjection> interfirmMovings)
		{
			if (!interfirmMovings.Any())
			{
				Logger.Info("Нет новых перемещений между подразделениями");
				return;
			}
			Logger.Info("Найдены новые документы. Экспорт перемещений между подразделениями начинается.");
			// The "_al" suffix keeps movings apart from orders exported in the same second.
			var filename = $"{DateTime.Now:yyyyMMddHHmmss}_al.txt";
			var url = new Uri(new Uri(_host), filename);
			_client.UploadString(url, WebRequestMethods.Ftp.AppendFile, ConvertToString(interfirmMovings));
			Logger.Info("Экспорт перемещений между подразделениями закончился.");
		}

		///<inheritdoc />
		public void SaveConfig()
		{
			// Writes Host, Login and Password under a Settings root. The file goes to
			// Config/DELIVERY_LIST_EXPORT_FTP.xml beside the executable and nothing is written
			// when that directory cannot be determined. XmlDocument.Save does not create the
			// Config folder, so it must already exist.
			var document = new XmlDocument();
			var settingsNode = document.AddNode("Settings");
			settingsNode.AddNode("Host", _host);
			settingsNode.AddNode("Login", _login);
			settingsNode.AddNode("Password", _password);

			var dirName = Path.GetDirectoryName(Application.ExecutablePath);
			if (string.IsNullOrWhiteSpace(dirName))
			{
				return;
			}
			var path = Path.Combine(dirName, "Config");
			path = Path.Combine(path, "DELIVERY_LIST_EXPORT_FTP.xml");
			document.Save(path);
		}
	}
}

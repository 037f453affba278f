using System;
using System.Collections.Generic;
using System.Text;
using ralraRex.Contracts.BusinessObjects;
using ClosedXML.Excel;
using System.Text.RegularExpressions;

namespace ralraRex.Contracts.Client
{
	/// <summary>
	/// Класс для работы с поставками по контрактам.
	/// </summary>
	public class ContractsDeliveryImport
	{
		/// <summary>
		/// Используемые цифры.
		/// </summary>
		private const string Numbers = "1234567890.";

		/// <summary>
		/// Функция для чтения данных о поставках из Excel-файла.
		/// </summary>
		/// <param name="fileName">Имя файла</param>
		/// <returns>Набор поставок, прочитанных из файла</returns>
		public List<CONTRACTS_DELIVERY> FromXlsx(string fileName)
		{
			// Открытие файла.
			XLWorkbook workBook = new XLWorkbook(fileName);
			// Поиск колонок с поставками.
			IXLCells deliveryColumns = workBook.FindCells(GetDeliveryColumns);

			// Список поставок, прочитанных из файла.
			List<CONTRACTS_DELIVERY> deliveries = new List<CONTRACTS_DELIVERY>();

			// Each cell starting with "поставка №" is a header. The row below it holds the name
			// and dates, and goods rows begin two rows below that.
			foreach (IXLCell deliveryColumn in deliveryColumns)
			{
				//	Создание поставки.
				CONTRACTS_DELIVERY delivery = new CONTRACTS_DELIVERY();

				// Чтение поставки.
				IXLCell cellBelowHeader = deliveryColumn.CellBelow();
				string deliveryString = cellBelowHeader.GetString();
				delivery.NAME = this.ParseDeliveryName(deliveryString, out DateTime dateFrom, out DateTime dateTo);
				delivery.DATE_FROM = dateFrom;
				delivery.DATE_TO = dateTo;

				// Чтение подстрок.
				IXLCell currentCell = cellBelowHeader.CellBelow(2);
				// Reads until a row whose first cell starts with "Итого на сумму:". Without that
				// row the loop keeps going down the sheet.
				while (true)
				{
					IXLRow currentRow = currentCell.WorksheetRow();
					IXLCell subItemCell = currentRow.FirstCell();

					string subItemString = subItemCell.GetString();
					if (subItemString.StartsWith("Итого на сумму:"))
                    {
						break;
                    }

					CONTRACTS_DELIVERY_ITEM subItem = new CONTRACTS_DELIVERY_ITEM();

					subItem.GOODS_NAME = subItemString;
					// An empty cell counts as quantity zero; fractional values are truncated by
					// the int cast.
					subItem.QUANTITY = currentCell.IsEmpty() ? 0 : (int)currentCell.GetDouble();
					IXLCell costCell = currentCell.CellRight();

					currentCell = currentCell.CellBelow();
					currentRow = currentCell.WorksheetRow();
					delivery.Items.Add(subItem);
				}

				deliveries.Add(delivery);
			}

			return deliveries;
		}

		/// <summary>
		/// Функция для выделения названия поставки.
		/// </summary>
		/// <param name="str">Анализируемая строка</param>
		/// <param name="dateFrom">Начальная дата поставки</param>
		/// <param name="dateTo">Конечная дата поставки</param>
		/// <returns>Название поставки</returns>
		private string ParseDeliveryName(string str, out DateTime dateFrom, out DateTime dateTo)
		{
			Regex regex = new Regex(@"(0[1-9]|[12][0-9]|3[01])[ \.-](0[1-9]|1[012])[ \.-](19|20)\d\d");
			MatchCollection matches = regex.Matches(str);

			// Exactly two dates are required, the first being the start and the second the end;
			// any other count throws.
			if (matches.Count != 2)
			{
				throw new Exception($"Не удалось получить две даты из исходной строки \"{str}\"");
			}

			dateFrom = DateTime.Parse(matches[0].Value);
			dateTo = DateTime.Parse(matches[1].Value);

			// The name is the text before " с ". If that is missing, IndexOf returns -1 and
			// Substring throws.
			int nameEndIndex = str.IndexOf(" с ");

			return str.Substring(0, nameEndIndex);
		}

		/// <summary>
		/// Проверяет ячейку на принадлежность к поставке.
		/// </summary>
		/// <param name="cell">Ячейка для проверки</param>
		/// <returns>Флаг, удовлетворяет ли ячеейка условиям</returns>
		private static bool GetDeliveryColumns(IXLCell cell)
		{
			string cellText = cell.Value.ToString();
			// The match is case-sensitive and must sit at the start of the cell text.
			if (!cellText.StartsWith("поставка №"))
			{
				return false;
			}

			return true;
		}
	}
}

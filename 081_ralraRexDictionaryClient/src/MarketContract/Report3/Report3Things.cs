/*
 * Builds NPOI Excel sheets that cross goods (rows) with contractors (columns) from Report3Result
 * rows. CalculateReport3 lays out the grid and returns the sheet plus the goods ids in row order.
 * The three public methods choose the first data column and the cell writer, and the two price
 * variants fill column 1 from a price list. The cell styles are static and made by the
 * constructor, so build an instance with the target workbook before calling any report method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace ralraRex.Dictionary.Client.MarketContract.Report3
{
	class Report3Things
	{
		/// <summary>
		/// Shared by all instances; each construction replaces both styles with ones made from its
		/// own workbook.
		/// </summary>
		static ICellStyle _intCellStyle;
		static ICellStyle _doubleCellStyle;

		public Report3Things(HSSFWorkbook workbook)
		{
			_intCellStyle = workbook.CreateCellStyle();
			_intCellStyle.DataFormat = workbook.CreateDataFormat().GetFormat("#,##0");

			_doubleCellStyle = workbook.CreateCellStyle();
			_doubleCellStyle.DataFormat = workbook.CreateDataFormat().GetFormat("0.00");
		}

		public ISheet CalculateReport3_1(HSSFWorkbook workbook, List<Report3Result> data, string sheetname)
		{
			var action = new Action<ICell, Report3Result>((x, y) =>
			{
				x.SetCellValue(Convert.ToDouble(y.QUANTITY));
                x.CellStyle = _intCellStyle;
			});

			// Start column 1 puts contractor quantities directly after the goods name column.
			var result = CalculateReport3(workbook, data, 1, action, sheetname);
			var sheet = result.Item1;

			sheet.AutoSizeColumn(0);
			sheet.AutoSizeColumn(1);

			return sheet;
		}
		public ISheet CalculateReport3_2(HSSFWorkbook workbook, List<Report3Result> data, List<Report3ResultPrice> prices, string sheetname) {
            // Start column 2 leaves column 1 free for the price written below.
            var result = CalculateReport3(workbook, data, 2, action2and3, sheetname);
            var sheet = result.Item1;


            sheet.GetRow(0).CreateCell(1).SetCellValue("СИП цена");

			for (int i = 0; i < result.Item2.Count; ++i)
			{
				var c = sheet.GetRow(i + 1).CreateCell(1);

				// Row i+1 holds goods i because CalculateReport3 returns ids in row order. First
				// throws if the price list has no entry for that id, and takes the earliest entry
				// if there are several.
				c.SetCellValue(Convert.ToDouble(prices.Where(w => w.ID_GOODS == result.Item2[i]).First().PRICE));
				c.CellStyle = _doubleCellStyle;
			}

			sheet.AutoSizeColumn(0);
			sheet.AutoSizeColumn(1);

			return sheet;
		}
		public ISheet CalculateReport3_3(HSSFWorkbook workbook, List<Report3Result> data, List<Report3ResultPrice> prices, string sheetname) {
            var result = CalculateReport3(workbook, data, 2, action2and3, sheetname);
            var sheet = result.Item1;


            sheet.GetRow(0).CreateCell(1).SetCellValue("ЦРсНДС");

			for (int i = 0; i < result.Item2.Count; ++i)
			{
				var c = sheet.GetRow(i + 1).CreateCell(1);

				c.SetCellValue(Convert.ToDouble(prices.Where(w => w.ID_GOODS == result.Item2[i]).First().PRICE));
				c.CellStyle = _doubleCellStyle;
			}

			sheet.AutoSizeColumn(0);
			sheet.AutoSizeColumn(1);

			return sheet;
		}

		Action<ICell, Report3Result> action2and3 = new Action<ICell, Report3Result>((x, y) =>
		{
			x.CellStyle = _intCellStyle;
			x.SetCellValue(Convert.ToDouble(y.QUANTITY));
		});
		private Tuple<ISheet, List<long>> CalculateReport3(HSSFWorkbook workbook, List<Report3Result> data, 
			int startCol, Action<ICell, Report3Result> action, string sheetname)
		{
			var sheet = workbook.CreateSheet(sheetname);

			// Distinct compares name and id together and keeps first-appearance order. If one id
			// appears with two names, cellToRow.Add throws on the second.
			var goods = data.Select(s => new { s.GOODS_NAME, s.ID_GOODS }).Distinct().ToList();
			// Sorting by name makes column order alphabetical: for example, Alpha lands at
			// startCol and Beta at startCol+1.
			var contractors = data.Select(s => new { s.CONTRACTOR_NAME, s.ID_CONTRACTOR }).Distinct().OrderBy(o => o.CONTRACTOR_NAME);

			var col = startCol;
			var row = 1;

			var cellToRow = new Dictionary<long, int>();

			foreach (var item in goods)
			{
				var newRow = sheet.CreateRow(row);
				newRow.CreateCell(0).SetCellValue(item.GOODS_NAME);

				cellToRow.Add(item.ID_GOODS, row);
				row += 1;
			}
			sheet.AutoSizeColumn(0);

			// Created after the goods rows; its cell 0 stays empty.
			var headers = sheet.CreateRow(0);

			foreach (var item in contractors)
			{
				headers.CreateCell(col).SetCellValue(item.CONTRACTOR_NAME);
				
				var res = data.Where(w => w.ID_CONTRACTOR == item.ID_CONTRACTOR).ToList();

				foreach (var resRow in res)
				{
					var goodsRow = cellToRow[resRow.ID_GOODS];
					var rw = sheet.GetRow(goodsRow);

					var cell = rw.CreateCell(col);
					action(cell, resRow);
				}

				sheet.AutoSizeColumn(col);

				col += 1;
			}

			return new Tuple<ISheet, List<long>>(sheet, goods.Select(s => s.ID_GOODS).ToList());
		}
	}
}

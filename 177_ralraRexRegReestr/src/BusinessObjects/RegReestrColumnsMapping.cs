/*
 * Maps each import field to a column ordinal of an IDataReader and reads that field from the
 * current row. GetValue does the lookup and bounds check. The typed getters pass the raw value to
 * ImportUtils for conversion. Default gives the standard spreadsheet layout.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

namespace ralraRex.RegReestr.BusinessObjects
{
	public class RegReestrColumnsMapping
	{
		private readonly Dictionary<RegReestrImportField, int> columnsMap;

		public Dictionary<RegReestrImportField, int> ColumnsMap
		{
			get { return columnsMap; }
		}

		
		protected RegReestrColumnsMapping()
		{}

		public RegReestrColumnsMapping(Dictionary<RegReestrImportField, int> columnsMap)
		{
			this.columnsMap = columnsMap;
		}

		/// <summary>
		/// Именованные индексы полей в порядке столбцов Excel
		/// </summary>
		public static RegReestrColumnsMapping Default 
		{
			get
			{
				// Each call builds a new dictionary, so a caller may change its copy without
				// affecting others. Values are zero-based reader ordinals; for example MNN is read
				// from index 4. PRICE uses the same index 10 as PRICE_C, so both get the same
				// cell. CURRENCY has no entry and always reads as null.
				return new RegReestrColumnsMapping(new Dictionary<RegReestrImportField,int> {
					//Столбец 1
					{RegReestrImportField.MNN, 4},

					//Столбец 2
					{RegReestrImportField.TN, 5},

					//Столбец 3
					{RegReestrImportField.LEKFORM_S, 6},
					
					//Столбец 4
					{RegReestrImportField.LEKFORM, 7},

					//Столбец 5
					{RegReestrImportField.PRODUCER, 8},
					
					//Столбец 6
					{RegReestrImportField.UNITS_COUNT, 9},

					//Столбец 7
					{RegReestrImportField.PRICE_C, 10},

					//Столбец 9
					{RegReestrImportField.MAX_PRICE_SAL, 14},

					/*ВРЕМЕННО*/
					{RegReestrImportField.PRICE, 10},

					//Столбец 10
					{RegReestrImportField.ISSUE_NUM, 15},

					//Столбец 12
					{RegReestrImportField.BARCODE, 17},
				});
			}
		}

		/// <summary>
		/// Получает значение указанного поля
		/// </summary>
		/// <param name="reader"></param>
		/// <param name="field"></param>
		/// <returns></returns>
		public  object GetValue(IDataReader reader, RegReestrImportField field)
		{
			//Если поля нет в карте
			if (!columnsMap.ContainsKey(field))
				return null;

			//Получаем индекс поля
			int index = columnsMap[field];

			////Проверяем, что индесек указывает в пределы считанных полей 
			if (index < 0 || index >= reader.FieldCount)
				return null;

			//Возвращаем значение
			return reader.GetValue(index);
		}

		/// <summary>
		/// The getters below differ only in the ImportUtils converter they apply to GetValue's
		/// result.
		/// </summary>
		public DateTime GetDate(IDataReader reader, RegReestrImportField field)
		{
			object value = GetValue(reader, field);
			return ImportUtils.GetDate(value);
		}

		public string GetString(IDataReader reader, RegReestrImportField field)
		{
			object value = GetValue(reader, field);
			return ImportUtils.GetString(value);
		}

		public decimal GetDecimal(IDataReader reader, RegReestrImportField field)
		{
			object value = GetValue(reader, field);
			return ImportUtils.GetDecimal(value);
		}

		public double GetDouble(IDataReader reader, RegReestrImportField field)
		{
			object value = GetValue(reader, field);
			return ImportUtils.GetDouble(value);
		}

		public int GetInt(IDataReader reader, RegReestrImportField field)
		{
			object value = GetValue(reader, field);
			return ImportUtils.GetInt(value);
		}

		public long GetLong(IDataReader reader, RegReestrImportField field)
		{
			object value = GetValue(reader, field);
			return ImportUtils.GetLong(value);
		}
	}
}

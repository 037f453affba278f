/*
 * Describes one line of Goods.txt. Each property's CsvOrder is its field position, from 0 to 16,
 * and its DataReaderProperty gives the temp-table column name and SQL type. Strings are kept as
 * read, Vat and the two prices parse as comma-decimal numbers with blank meaning 0, and Important
 * is true only for "1".
 */
using System.Data.SqlClient;
using ralraRex.MetaData.Server;

namespace ralraRex.UpdateServer.Tasks.GarvoZo
{
	class Goods
	{
		[CsvOrder(0)]
		[DataReaderProperty("code", "varchar(max) not null")]
		public string Code
		{
			get;
			set;
		}

		[CsvOrder(1)]
		[DataReaderProperty("name", "varchar(max) not null")]
		public string Name
		{
			get;
			set;
		}

		[CsvOrder(2)]
		[DataReaderProperty("producer_code", "varchar(max) not null")]
		public string ProducerCode
		{
			get;
			set;
		}

		[CsvOrder(3)]
		[DataReaderProperty("producer_name", "varchar(max) not null")]
		public string ProducerName
		{
			get;
			set;
		}

		[CsvOrder(4)]
		[DataReaderProperty("country_code", "varchar(max) not null")]
		public string CountryCode
		{
			get;
			set;
		}

		[CsvOrder(5)]
		[DataReaderProperty("country_name", "varchar(max) not null")]
		public string CountryName
		{
			get;
			set;
		}

		/// <summary>
		/// Parsed with a comma separator, so "20,00" gives 20.
		/// </summary>
		[CsvOrder(6)]
		[DataReaderProperty("vat", "money not null")]
		public decimal Vat
		{
			get;
			set;
		}

		/// <summary>
		/// Always supplies a value even though the column allows NULL, because GetValue never maps
		/// a bool to null.
		/// </summary>
		[CsvOrder(7)]
		[DataReaderProperty("important", "bit null")]
		public bool Important
		{
			get;
			set;
		}

		/// <summary>
		/// Blank strings in these optional columns reach the table as NULL, because the data reader
		/// maps them to null.
		/// </summary>
		[CsvOrder(8)]
		[DataReaderProperty("barcode", "varchar(max)")]
		public string Barcode
		{
			get;
			set;
		}

		[CsvOrder(9)]
		[DataReaderProperty("mnn", "varchar(max)")]
		public string Mnn
		{
			get;
			set;
		}

		[CsvOrder(10)]
		[DataReaderProperty("trade_name", "varchar(max)")]
		public string TradeName
		{
			get;
			set;
		}

		[CsvOrder(11)]
		[DataReaderProperty("goods_kind", "varchar(max)")]
		public string GoodsKind
		{
			get;
			set;
		}

		[CsvOrder(12)]
		[DataReaderProperty("analog_group", "varchar(max)")]
		public string AnalogGroup
		{
			get;
			set;
		}

		/// <summary>
		/// A blank price becomes 0, not NULL, because decimals are never mapped to null.
		/// </summary>
		[CsvOrder(13)]
		[DataReaderProperty("register_price", "money")]
		public decimal RegisterPrice
		{
			get;
			set;
		}

		[CsvOrder(14)]
		[DataReaderProperty("max_price_sal", "money")]
		public decimal MaxPriceSal
		{
			get;
			set;
		}

		/// <summary>
		/// GoodsProcessor.Transform clears the values "0" and "-1" for this field.
		/// </summary>
		[CsvOrder(15)]
		[DataReaderProperty("egk", "varchar(max)")]
		public string Egk
		{
			get;
			set;
		}

		[CsvOrder(16)]
		[DataReaderProperty("goods_group", "varchar(max)")]
		public string GoodsGroup
		{
			get;
			set;
		}

		/// <summary>
		/// Shallow copy; every property is a string, decimal or bool, so the copy shares no mutable
		/// state with the source.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}

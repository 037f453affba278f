/*
 * Parses one "bits,type,name" entry of a barcode format into an immutable field description for
 * BarcodeDecoder. Type 0 is numeric and type 1 is text, and ToString writes the same three-part
 * form back.
 */
using System;

namespace ralraRex.ARMCasherNew
{
	/// <summary>
	/// Описание поля в сканкоде
	/// </summary>
	public class BarcodeField
	{
		private readonly int _bitSize;
		private readonly BarcodeFieldType _fieldType;
		private readonly string _name;

		public BarcodeField(string descr, char separator)
		{
			// The entry must split into exactly three parts, so a name containing the separator is
			// rejected.
			var p = descr.Split(separator);
			if (p.Length != 3)
				throw new ArgumentException("Некорректное описание поля в формате штрихкода");

			if (!int.TryParse(p[0], out _bitSize))
				throw new ArgumentException("Некорректное описание поля в формате штрихкода (битовая длина)");

			int fieldType;
			// Only 0 and 1 pass, so the cast below always yields a defined BarcodeFieldType.
			if (!int.TryParse(p[1], out fieldType) || fieldType < 0 || fieldType > 1)
				throw new ArgumentException("Некорректное описание поля в формате штрихкода (тип поля)");
			_fieldType = (BarcodeFieldType)(fieldType == 0 ? 0 : 1);

			_name = p[2];
		}

		public int BitSize
		{
			get { return _bitSize; }
		}

		public string Name
		{
			get { return _name; }
		}

		public BarcodeFieldType FieldType
		{
			get { return _fieldType; }
		}

		public override string ToString()
		{
			return string.Format("{0},{1},{2}", _bitSize, (int) FieldType, Name);
		}
	}

	public enum BarcodeFieldType
	{
		Numeric = 0,
		Text = 1
	}
}

/*
 * Turns a prescription barcode into an array of field strings, one per field of a fixed bit
 * layout. Each factory builds a decoder from a format text of "bits,type,name;" entries, a prefix
 * and a version. CheckFormat decides whether a scanned string belongs to that decoder. Decode
 * strips the prefix, Base64-decodes the rest and reads fields back to back, most significant bit
 * first, with no byte alignment between them. Numeric fields come out as decimal strings of an
 * unsigned integer, and text fields as code page 1251 strings cut at the first zero byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ralraRex.ARMCommon.Log;

namespace ralraRex.ARMCasherNew
{
	public class BarcodeDecoder
	{
		/// <summary>
		/// Field layout in bit order; the same order is used for the result of Decode and for
		/// Fields.
		/// </summary>
		private readonly List<BarcodeField> _fields;
		/// <summary>
		/// Text removed from the front of the barcode before Base64 decoding; it is also the only
		/// test CheckFormat applies to codes that don't start with "p".
		/// </summary>
		private readonly string _prefix;
		/// <summary>
		/// Expected value of the last decoded byte for codes starting with "p". The value -1 never
		/// equals a byte, so a decoder built with it rejects every such code.
		/// </summary>
		private readonly int _version;

		/// <summary>
		/// Создать декодер штрихкода по описанию формата
		/// </summary>
		/// <param name="formatDescription"></param>
		private BarcodeDecoder(DecoderFormat format, string prefix, int version, string formatDescription)
		{
			Format = format;
			_prefix = prefix;
			_version = version;
			// GetFields is lazy, so copying it into a list parses every entry here. A malformed
			// description therefore throws from the factory rather than later from Decode.
			_fields = new List<BarcodeField>(GetFields(formatDescription));
		}

		public DecoderFormat Format { get; private set; }

		public BarcodeField[] Fields
		{
			// Returns a copy, so callers can't change the decoder's layout.
			get { return _fields.ToArray(); }
		}

		public static BarcodeDecoder CreateEvvavo1Decoder()
		{
			var formatDescription =
				"50,0,ОГРН_ЛПУ;" +
				"56,1,КОД_ЛПУ_ТФОМС;" +
				"56,1,КОД_ВРАЧА;" +
				"10,0,КОД_КАТ_ГРАЖДАН;" +
				"56,1,КОД_ЗАБОЛ;" +
				"2,0,ИСТ_ФИН;" +
				"1,0,ПРОЦЕНТ_ЛЬГОТЫ;" +
				"80,1,СЕРИЯ;" +
				"160,1,НОМЕР;" +
				"7,0,ГОД;" +
				"4,0,МЕСЯЦ;" +
				"5,0,ДЕНЬ;" +
				"10,0,СРОК_ДЕЙСТВ;" +
				"37,0,СНИЛС;" +
				"1,0,ПРИЗНАК_МНН;" +
				"44,0,КОД_ТОРГ_НАИМ;" +
				"160,1,ДОЗИРОВКА;" +
				"14,0,КОД_ЛЕК_ФОРМ;" +
				"14,0,КОД_ЕД_ИЗМ;" +
				"24,0,КОЛВО;" +
				"1,0,ПРИЗНАК_ВК;" +
				"8,0,ВЕРСИЯ;" +
				"24,1,РЕЗЕРВ;";

			// This format is recognised by the "s!" prefix alone; version -1 keeps CheckFormat
			// from claiming codes that start with "p".
			return new BarcodeDecoder(DecoderFormat.Evvavo1, "s!", -1, formatDescription);

		}

		public static BarcodeDecoder CreateFormat6Decoder()
		{
			var formatDescription =
				"50,0,ОГРН_Врача;" +
				"56,1,КодВрача;" +
				"50,0,ОГРН_ЛПУ;" +
				"56,1,КодЛПУ;" +
				"112,1,СерияРецепта;" +
				"64,0,НомерРецепта;" +
				"56,1,КодМКБ;" +
				"2,0,ИсточникФинансирования;" +
				"1,0,ПроцентЛьготыРецепта;" +
				"1,0,ПризнакМНН_ТРН;" +
				"44,0,МНН_ТРН;" +
				"37,0,СНИЛС;" +
				"160,1,Дозировка;" +
				"24,0,КоличествоЕдиниц;" +
				"10,0,КодКатегорииЛьготы;" +
				"1,0,СрокДействия;" +
				"7,0,Год;" +
				"4,0,Месяц;" +
				"5,0,День;" +
				"1,0,ПризнакВК;";

			// The three "p" formats share one prefix, so CheckFormat tells them apart only by the
			// version in the last decoded byte (6 here).
			return new BarcodeDecoder(DecoderFormat.Format6, "p", 6, formatDescription);
		}

		public static BarcodeDecoder CreateFormat4Decoder()
		{
			var formatDescription =
				"50,0,ОГРН;" +
				"56,1,КодВрача;" +
				"50,0,ОГРН_ЛПУ;" +
				"56,1,КОД_ЛПУ;" +
				"160,1,СЕРИЯ_НОМЕР;" +
				"56,1,КОД_ЗАБОЛ;" +
				"2,0,ИСТ_ФИН;" +
				"1,0,ПРОЦЕНТ_ЛЬГОТЫ;" +
				"1,0,ПРИЗНАК_МНН;" +
				"44,0,КОД_МНН;" +
				"37,0,СНИЛС;" +
				"160,1,ДОЗИРОВКА;" +
				"24,0,КОЛВО_ЕД;" +
				"10,0,КОД_КАТ_ГРАЖД;" +
				"1,0,СРОК_ДЕЙСТВ;" +
				"7,0,ГОД;" +
				"4,0,МЕСЯЦ;" +
				"5,0,ДЕНЬ;" +
				"1,0,ПРИЗНАК_КЭК;" +
				"8,0,ВЕРСИЯ;";

			return new BarcodeDecoder(DecoderFormat.Format4, "p", 4, formatDescription);
		}

		public static BarcodeDecoder CreateFormat8Decoder()
		{
			var formatDescription =
				"50,0,ОГРН_ЛПУ;" +
				"56,1,КОД_ВРАЧА;" +
				"56,1,КОД_ЛПУ;" +
				"47,1,РЕЗЕРВ;" +
				"112,1,СЕРИЯ_РЕЦЕПТА;" +
				"64,0,НОМЕР_РЕЦЕПТА;" +
				"56,1,КОД_ЗАБОЛЕВАНИЯ;" +
				"4,0,ИСТОЧНИК_ФИНАНСИРОВАНИЯ;" +
				"1,0,ПРОЦЕНТ_ЛЬГОТЫ;" +
				"1,0,ПРИЗНАК_МНН;" +
				"44,0,КОД_МНН;" +
				"37,0,СНИЛС;" +
				"160,1,ДОЗИРОВКА;" +
				"24,0,КОЛИЧЕСТВО_ЕДИНИЦ;" +
				"10,0,КОД_КАТЕГОРИИ_ГРАЖДАНИНА;" +
				"4,0,СРОК_ДЕЙСТВИЯ;" +
				"7,0,ГОД_ВЫПИСКИ_РЕЦЕПТА;" +
				"4,0,МЕСЯЦ_ВЫПИСКИ_РЕЦЕПТА;" +
				"5,0,ДЕНЬ_ВЫПИСКИ_РЕЦЕПТА;" +
				"1,0,ПРИЗНАК_НАЛИЧИЯ_ПРОТОКОЛА_ВК;" +
				"8,0,ВЕРСИЯ;";

			return new BarcodeDecoder(DecoderFormat.Format8, "p", 8, formatDescription);
		}

		private IEnumerable<BarcodeField> GetFields(string formatDescription)
		{
			// The split drops empty entries, such as the one after the trailing ';', and the check
			// below drops entries made only of whitespace.
			var arr = formatDescription.Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries);
			foreach (var val in arr)
			{
				var trimmedDescr = val.Trim();
				if (!string.IsNullOrEmpty(trimmedDescr))
					yield return new BarcodeField(trimmedDescr, ',');
			}
		}

		private int BarcodeDataSize(string barCode)
		{
			// Counts payload bytes from the Base64 length: each group of 4 characters carries 3
			// bytes, and a trailing 2 or 3 characters carry 1 or 2 more. Example: a 10-character
			// body gives 2 full groups (6 bytes) plus overload 2 and padding 1, so 7 bytes.
			// Trailing '=' are dropped first, so padded and unpadded codes count the same.
			var bodySize = barCode.TrimEnd('=').Length - _prefix.Length;
			var overload = bodySize%4;
			var padding = overload == 0 ? 0 : overload - 1; //размер одного байта (padding) 6 бит в Base64 и 8 бит в ASCII
			int byteSize = (bodySize >> 2)*3 + padding;
			return byteSize;
		}

		public bool CheckFormat(string barCode)
		{
			if (string.IsNullOrWhiteSpace(barCode))
				return false;

			// Every "p" code is judged by version: the body is decoded and its last byte is
			// compared with _version, so only the matching numbered decoder accepts it. A body
			// that fails to decode is logged and rejected.
			if (barCode.StartsWith("p"))
			{
				try
				{
					var data = Convert.FromBase64String(GetBase64Body(barCode));
					var version = data.Last();
					return version == _version;
				}
				catch (Exception e)
				{
					ARMLogger.Error(string.Format("Не удалось получить версию ШК: {0}", barCode));
					ARMLogger.Error(e.ToString());
		            return false;
				}
			}

            // Other codes are accepted by prefix alone, and a decoder with a blank prefix accepts
            // any non-blank code.
            return String.IsNullOrWhiteSpace(_prefix) || barCode.StartsWith(_prefix);
		}

		private int GetFieldsBitLength()
		{
			int bitSize = 0;
			foreach (var field in _fields)
			{
				bitSize += field.BitSize;
			}
			return bitSize;
		}

		private string GetBase64Body(string barCode)
		{
			var body = barCode.Substring(_prefix.Length);
			// Pads with '=' to a multiple of 4, because Convert.FromBase64String rejects unpadded
			// input; for example, a 10-character body becomes 12 characters.
			while (body.Length % 4 != 0)
			{
				body = body + '=';
			}
			return body;
		}

		private void GotoNextBit(ref int byteIdx, ref byte bitMask)
		{
			// Moves the mask one bit to the right. After the lowest bit (0x01) the mask becomes
			// zero, so it restarts at the top bit of the next byte.
			bitMask = (byte) (bitMask >> 1);
			if (bitMask == 0)
			{
				bitMask = 0x80;
				byteIdx++;
			}
		}

		/// <summary>
		/// Распарсить штрихкод на описанные в формате поля
		/// </summary>
		/// <param name="barCode"></param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentException">Формат сканкода не опознан или длина слишком мала</exception>
		public string[] Decode(string barCode)
		{
			// Throws ArgumentException for any code this decoder doesn't claim, including a "p"
			// code whose version byte belongs to another format.
			if (!CheckFormat(barCode))
				throw new ArgumentException("Формат сканкода не опознан");

			var fieldBitLength = GetFieldsBitLength();
			// Rounds bits up to whole bytes. Example: the Format6 layout sums to 741 bits, so (741
			// + 7) >> 3 = 93 bytes are required.
			var fieldByteLength = (fieldBitLength + 7) >> 3;

			// The size is estimated from the text length before decoding, so a short code is
			// refused before any field is read.
			if (BarcodeDataSize(barCode) < fieldByteLength)
				throw new ArgumentException("Длина сканкода слишком мала");

			var result = new string[_fields.Count];

			var data = Convert.FromBase64String(GetBase64Body(barCode));
			int byteIdx = 0;
			// One cursor, a byte index plus a bit mask, runs across all fields, starting at the
			// top bit of the first byte.
			byte bitMask = 0x80;

			for (int fieldIdx = 0; fieldIdx < _fields.Count; fieldIdx++)
			{
				var field = _fields[fieldIdx];
				if (field.FieldType == BarcodeFieldType.Numeric)
				{
					//very big number
					ulong fieldValue = 0;
					// Bits are shifted in most significant first. No numeric field in the shown
					// layouts is wider than 64 bits, which fits a ulong. Bits past the end of the
					// data read as 0.
					for (int j = 0; j < field.BitSize; j++)
					{
						var bit = (byte)((byteIdx < data.Length)? data[byteIdx] & bitMask : 0);
						fieldValue = fieldValue * 2 + (ulong)(bit == 0 ? 0 : 1);
						GotoNextBit(ref byteIdx, ref bitMask);
					}
					result[fieldIdx] = fieldValue.ToString();
				}
				else
				{
					// Text bits are copied in order into a zero-filled buffer of whole bytes, so a
					// 56-bit field fills exactly 7 bytes.
					var symbdata = new byte[(field.BitSize + 7) >> 3];
					int i;
					byte bit;
					for (i = 0; i < field.BitSize; i++)
					{
						bit = (byte)((byteIdx < data.Length) ? data[byteIdx] & bitMask : 0);
						if (bit != 0)
							symbdata[i >> 3] |= (byte)(1 << (7 - (i & 7)));
						GotoNextBit(ref byteIdx, ref bitMask);
					}
					// The string ends at the first zero byte, so unused bytes at the end of a
					// field never reach the result. With no zero byte, the whole buffer is
					// decoded.
					var zeroByte = Array.IndexOf(symbdata, (byte) 0);
					zeroByte = (zeroByte != -1) ? zeroByte : symbdata.Length;
					result[fieldIdx] = Encoding.GetEncoding(1251).GetString(symbdata, 0, zeroByte);
				}
			}
			return result;
		}
	}

	/// <summary>
	/// Records which factory built a decoder; GetRecipeFromBarcode switches on it to pick the
	/// matching recipe factory.
	/// </summary>
	public enum DecoderFormat
	{
		Format4,
		Format6,
		Format8,
		Evvavo1
	}
}

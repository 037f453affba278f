/*
 * Turns a semicolon-separated text file in the Windows-1251 code page into objects of T, using
 * CsvOrder attributes to map each field position to a property. The constructor builds that
 * position map and a decimal format once. Read then lazily yields one object per data line, and
 * SetValue converts each token according to the property's type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using System.Globalization;

namespace ralraRex.UpdateServer.Tasks.GarvoZo
{
	/// <summary>
	/// Marks a property with the zero-based field position it takes after a line is split on
	/// semicolons.
	/// </summary>
	class CsvOrderAttribute : Attribute
	{
		private readonly int _order;

		public int Order
		{
			get { return _order; }
		}

		public CsvOrderAttribute(int order)
		{
			_order = order;
		}
	}

	internal class CsvReader<T> where T : new()
	{
		readonly NumberFormatInfo _numberFormatInfo;

		/// <summary>
		/// Maps field position to property; two properties with the same order make Dictionary.Add
		/// throw in the constructor.
		/// </summary>
		readonly Dictionary<int, PropertyInfo> _properties = new Dictionary<int, PropertyInfo>();

		public CsvReader()
		{
			foreach (var propertyInfo in typeof(T).GetProperties())
			{
				var attr = (CsvOrderAttribute)Attribute.GetCustomAttribute(propertyInfo, typeof(CsvOrderAttribute));
				if (attr != null)
					_properties.Add(attr.Order, propertyInfo);
			}

			// Decimals use a comma as separator, so "12,50" parses to 12.50.
			_numberFormatInfo = new NumberFormatInfo
									{
										NumberDecimalDigits = 2,
										NumberDecimalSeparator = ",",
										NumberGroupSeparator = "",
										NumberGroupSizes = new int[0],
									};
		}

		public IEnumerable<T> Read(string file)
		{
			using (var sr = new StreamReader(file, Encoding.GetEncoding(1251)))
			{
				string line;

				var lineNo = 0;

				// Reading stops at end of file (a null line) or at the first empty or
				// whitespace-only line, so any lines after a blank one are not read.
				while ((line = sr.ReadLine()) != "" && !string.IsNullOrWhiteSpace(line))
				{
					// The first line is a header and is skipped.
					if (lineNo == 0)
					{
						lineNo++;
						continue;
					}
					var item = default(T) != null ? default(T) : (T) Activator.CreateInstance(typeof(T));

					var tokens = line.Split(new[] { ";" }, StringSplitOptions.None);

					for (var index = 0; index < tokens.Length; index++)
					{
						var token = tokens[index];

						// Tokens with no mapped position are ignored; if a line has fewer tokens
						// than mapped positions, the missing properties keep their defaults.
						if (_properties.ContainsKey(index))
						{
							var propertyInfo = _properties[index];
							
							SetValue(item, propertyInfo, token);
						}
					}

					yield return item;
				}
			}
		}

		/// <summary>
		/// Returns false when any mapped position has no token; with orders 0 to 2, a line of two
		/// tokens gives false.
		/// </summary>
		private bool ValidateTokens(string[] tokens)
		{
			foreach (var key in _properties.Keys)
			{
				if (key >= tokens.Length)
					return false;
			}

			return true;
		}

		private void SetValue(T obj, PropertyInfo propertyInfo, string token)
		{
			var type = propertyInfo.PropertyType;

			// Property types other than string, decimal and bool get null passed to SetValue.
			object value = null;

			if (type == typeof(string))
			{
				value = token;
			}

			if (type == typeof(decimal))
			{
				// A blank decimal token becomes 0 instead of failing to parse.
				value = !string.IsNullOrWhiteSpace(token) ? decimal.Parse(token, NumberStyles.Number, _numberFormatInfo) : new decimal();
			}

			if (type == typeof(bool))
			{
				// Only the token "1" gives true; "0", "true" or a blank token give false.
				value = "1".Equals(token, StringComparison.InvariantCultureIgnoreCase);
			}
			
			propertyInfo.SetValue(obj, value, null);
		}
	}
}

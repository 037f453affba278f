/*
 * Builds printer command text for a list of goods by filling text templates, then sends it to a
 * port through a batch copy. DrawTemplate reads the label and/or price template from the
 * executable's folder. FillReplaceDict maps each {...} token to a BARCODE_GOODS property found by
 * reflection. For every item marked IS_PRINT, property values, cut to length when the token asks
 * for it, are substituted into a copy of each template. The joined text goes to directPrint.dat,
 * and a directPrint.bat that copies it to the given port is written and started hidden.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Text;
using ralraRex.MetaData.Core;
using ralraRex.Server.Core;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;

namespace ralraRex.InternalBarcoding
{
    public class DirectZebraDrawer
	{
		#region Constructor
		public DirectZebraDrawer()
		{
		}
		#endregion

		#region Private Methods
        /// <summary>
        /// Collects token-to-property pairs from one template: reg finds each {...} token,
        /// propNameReg pulls the property name out of it without any :N or :N-M suffix, and that
        /// name is looked up as a public property of BARCODE_GOODS. The whole token, suffix
        /// included, is the key, so {NAME} and {NAME:10} become two entries for the same property.
        /// Tokens whose name matches no property are not added and stay in the printed text as
        /// written.
        /// </summary>
        private void FillReplaceDict(Regex reg, Regex propNameReg, Dictionary<string, PropertyInfo> dict, string template)
        {
            MatchCollection matches = reg.Matches(template);

            if (matches != null)
            {
                foreach (Match match in matches)
                {
                    string fieldName = match.Groups["PropertyName"].Value;

                    Match propMatch = propNameReg.Match(fieldName);

                    if (propMatch != null && !string.IsNullOrEmpty(propMatch.Groups["PropertyName"].Value))
                    {
                        PropertyInfo pInfo = typeof(BARCODE_GOODS).GetProperty(propMatch.Groups["PropertyName"].Value);

                        // A token used several times in a template is stored once; the later
                        // String.Replace swaps every occurrence at once.
                        if (pInfo != null && !dict.ContainsKey(fieldName))
                        {
                            dict.Add(fieldName, pInfo);
                        }
                    }
                }
            }
        }
		#endregion

		#region Public Methods

		/// <summary>
		/// printEntityType picks the templates: Label, Price or Both. Every element of barcodeList
		/// is cast to BARCODE_GOODS in the loop, so a list holding another type throws
		/// InvalidCastException there.
		/// </summary>
		public void DrawTemplate(PrintEntityType printEntityType, IList barcodeList, string directPortName)
		{
            string labelTemplate = string.Empty;
            string priceTemplate = string.Empty;

			// Templates are read as code page 1251. Any failure while reading, not only a missing
			// file, is replaced by one generic exception that carries no inner exception.
			try
			{
				if (printEntityType == PrintEntityType.Label || printEntityType == PrintEntityType.Both)
				{
                    string labelTemplateFilePath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "LabelDirectTemplate.tmpl");
                    using (StreamReader sr = new StreamReader(labelTemplateFilePath, Encoding.GetEncoding(1251)))
                    {
                        labelTemplate = sr.ReadToEnd();
                    }
				}

				if (printEntityType == PrintEntityType.Price || printEntityType == PrintEntityType.Both)
				{
                    string priceTemplateFilePath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "PriceDirectTemplate.tmpl");

					using (StreamReader sr = new StreamReader(priceTemplateFilePath, Encoding.GetEncoding(1251)))
					{
						priceTemplate = sr.ReadToEnd();
					}
				}
			}
			catch (Exception)
			{
				throw new Exception(string.Format("Не найден файл шаблона"));
			}

			// The first pattern lazily matches each brace token. The second splits a token into
			// PropertyName, an optional Length after a colon and an optional To after a dash:
			// "{NAME:2-3}" yields NAME, 2 and 3, and "{NAME}" yields only NAME.
			Regex templateRegEx = new Regex(@"(?<PropertyName>{.*?})");
			Regex propNameRegEx = new Regex(@"{(?<PropertyName>.+?)(:(?<Length>\d+)(-(?<To>\d+))*)*}");

            Dictionary<string, PropertyInfo> labelTemplateDictionary = new Dictionary<string, PropertyInfo>();
            Dictionary<string, PropertyInfo> priceTemplateDictionary = new Dictionary<string, PropertyInfo>();

            if (printEntityType == PrintEntityType.Label || printEntityType == PrintEntityType.Both)
            {
                FillReplaceDict(templateRegEx, propNameRegEx, labelTemplateDictionary, labelTemplate);
            }

            if (printEntityType == PrintEntityType.Price || printEntityType == PrintEntityType.Both)
            {
                FillReplaceDict(templateRegEx, propNameRegEx, priceTemplateDictionary, priceTemplate);
            }

			
			StringBuilder result = new StringBuilder();

			foreach (BARCODE_GOODS item in barcodeList)
			{
                if (!item.IS_PRINT)
                {
                    continue;
                }

                // For each printed item the price text is appended before the label text, so Both
                // gives price, label, price, label in item order.
                if (printEntityType == PrintEntityType.Price || printEntityType == PrintEntityType.Both)
                {
                    string printStr = priceTemplate.Clone() as string;

                    foreach (string paramName in priceTemplateDictionary.Keys)
                    {
                        // In Both mode the {PR_COUNT} token is written as 1 instead of the item's
                        // value. This applies only when FillReplaceDict found a PR_COUNT property
                        // and added the token.
                        if (paramName == "{PR_COUNT}" && printEntityType == PrintEntityType.Both)
                        {
                            printStr = printStr.Replace(paramName, "1");
                            continue;
                        }

                        object val = priceTemplateDictionary[paramName].GetValue(item, null);

                        string shortValue = string.Empty;
                        
                        // A null property value leaves the token replaced by an empty string.
                        if (val != null)
                        {
                            shortValue = val.ToString();

                            Match propMatch = propNameRegEx.Match(paramName);

                            // Only tokens with a Length are cut. With to equal to 0 the value
                            // keeps its first length characters; otherwise up to to characters are
                            // taken from offset length. Example with "ABCDEFGH": {X:4} gives
                            // "ABCD"; {X:2-3} has 2+3=5<8, so Substring(2,3) gives "CDE"; {X:2-10}
                            // has 12>=8, so the rest from offset 2 gives "CDEFGH".
                            if (propMatch != null && !string.IsNullOrEmpty(propMatch.Groups["Length"].Value))
                            {
                                int length = Utils.GetInt(propMatch.Groups["Length"].Value);
                                int to = Utils.GetInt(propMatch.Groups["To"].Value);

                                if (shortValue.Length > length)
                                {
                                    if (to != 0)
                                    {
                                        if (length + to < shortValue.Length)
                                        {
                                            shortValue = shortValue.Substring(length, to);
                                        }
                                        else
                                        {
                                            shortValue = shortValue.Substring(length, shortValue.Length - length);
                                        }
                                    }
                                    else
                                    {
                                        shortValue = shortValue.Substring(0, length);
                                    }
                                }
                                else
                                {
                                    // A value no longer than N is kept as is for {X:N}, so {X:4}
                                    // on "ABC" prints "ABC"; for {X:N-M} the offset lies past its
                                    // end, so it becomes empty.
                                    if (to != 0)
                                    {
                                        shortValue = string.Empty;
                                    }
                                }
                            }
                        }

                        // Double quotes in values become single quotes before substitution, so a
                        // value cannot put a bare double quote into the printer text.
                        printStr = printStr.Replace(paramName, shortValue.Replace("\"", "'"));
                    }

                    result.Append(printStr);
                }

                if (printEntityType == PrintEntityType.Label || printEntityType == PrintEntityType.Both)
                {
                    string printStr = labelTemplate.Clone() as string;

                    // The label template is filled the same way as the price one, without the
                    // {PR_COUNT} override.
                    foreach (string paramName in labelTemplateDictionary.Keys)
                    {
                        object val = labelTemplateDictionary[paramName].GetValue(item, null);

                        string shortValue = string.Empty;

                        if (val != null)
                        {
                            shortValue = val.ToString();

                            Match propMatch = propNameRegEx.Match(paramName);

                            if (propMatch != null && !string.IsNullOrEmpty(propMatch.Groups["Length"].Value))
                            {
                                int length = Utils.GetInt(propMatch.Groups["Length"].Value);
                                int to = Utils.GetInt(propMatch.Groups["To"].Value);

                                if (shortValue.Length > length)
                                {
                                    if (to != 0)
                                    {
                                        if (length + to < shortValue.Length)
                                        {
                                            shortValue = shortValue.Substring(length, to);
                                        }
                                        else
                                        {
                                            shortValue = shortValue.Substring(length, shortValue.Length - length);
                                        }
                                    }
                                    else
                                    {
                                        shortValue = shortValue.Substring(0, length);
                                    }
                                }
                                else
                                {
                                    // Same rule as for the price block.
                                    if (to != 0)
                                    {
                                        shortValue = string.Empty;
                                    }
                                }
                            }
                        }

                        printStr = printStr.Replace(paramName, shortValue.Replace("\"", "'"));
                    }

                    result.Append(printStr);
                }
            }

            // Both output files sit in the executable's folder and are overwritten on every call.
            string printTemplateFilePath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "directPrint.dat");
            string printTemplateFilePath2 = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "directPrint.bat");

            using (var tw = new StreamWriter(printTemplateFilePath, false, Encoding.GetEncoding(1251)))
			{
                tw.WriteLine(result.ToString());		
			}

            // Quotes, percent signs and line breaks are removed from the port name so that it
            // stays one quoted argument on a single line of the copy command.
            string safePortName = (directPortName ?? string.Empty).Replace("\"", string.Empty).Replace("%", string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty);

            using (var tw = new StreamWriter(printTemplateFilePath2, false, Encoding.GetEncoding(1251)))
            {
                tw.WriteLine(string.Format("copy \"{0}\" \"{1}\"", printTemplateFilePath, safePortName));
            }

			// The batch runs in a hidden window and is not waited for, so the method returns
			// before the copy finishes and copy errors are not seen here.
			ProcessStartInfo Info = new ProcessStartInfo(printTemplateFilePath2);
            Info.WindowStyle = ProcessWindowStyle.Hidden;

            Process.Start(Info);
		}

		#endregion
	}
}

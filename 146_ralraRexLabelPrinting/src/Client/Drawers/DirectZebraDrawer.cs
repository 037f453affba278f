/*
 * Builds raw printer text for labels by filling placeholders in a template with the property
 * values of a label object, then sends the accumulated text to a printer port through a batch
 * copy. Prepare can be called several times, and each call appends one filled template to the
 * shared StringBuilder. Execute writes everything out, empties the buffer and marks the label from
 * the latest Prepare call as printed. Placeholders look like {NAME}, {NAME:N} or {NAME:N-M}, where
 * N and M cut the value as traced in Prepare.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ralraRex.LabelPrinting.BusinessObjects;
using System.Text.RegularExpressions;
using System.Reflection;
using System.IO;
using ralraRex.LabelPrinting.Server;
using System.Windows.Forms;

namespace ralraRex.LabelPrinting.Client.Drawers
{
    public class DirectZebraDrawer
    {
        /// <summary>
        /// Label from the latest Prepare call; Execute passes only this one to SetPrinted, so
        /// labels prepared earlier in the same batch are not passed there.
        /// </summary>
        private LABEL_PRINT_ITEM _lpea;
        /// <summary>
        /// Finds each placeholder in braces, matching lazily so that two placeholders on one line
        /// stay separate.
        /// </summary>
        private Regex reg = new Regex(@"(?<PropertyName>{.*?})");
        /// <summary>
        /// Splits a placeholder into its property name, an optional Length after a colon and an
        /// optional To after a dash.
        /// </summary>
        private Regex propNameReg = new Regex(@"{(?<PropertyName>.+?)(:(?<Length>\d+)(-(?<To>\d+))*)*}");

        /// <summary>
        /// Text of every label prepared since the last Execute; Execute clears it after writing the
        /// data file.
        /// </summary>
        private StringBuilder sb = new StringBuilder();

        public DirectZebraDrawer()
        {
        }

        /// <summary>
        /// Maps each distinct placeholder text to the property of that name on type. The value is
        /// null when the type has no such property, and a repeated placeholder is added once.
        /// </summary>
        private void FillReplaceDict(Regex reg, Regex propNameReg, Dictionary<string, PropertyInfo> dict, string template, Type type)
        {
            MatchCollection matches = reg.Matches(template);
            if (matches != null)
                foreach (Match m in matches)
                {
                    string propertyStr = m.Groups["PropertyName"].Value;
                    Match propName = propNameReg.Match(propertyStr);
                    if (propName != null && !string.IsNullOrEmpty(propName.Groups["PropertyName"].Value))
                    {
                        PropertyInfo pi = type.GetProperty(propName.Groups["PropertyName"].Value);
                        if (!dict.ContainsKey(propertyStr))
                            dict.Add(propertyStr, pi);
                    }
                }
        }

        public void Prepare(Object label, string template, int quantity)
        {
            _lpea = label as LABEL_PRINT_ITEM; 
            
            Dictionary<string, PropertyInfo> replDictionary = new Dictionary<string, PropertyInfo>();
            FillReplaceDict(reg, propNameReg, replDictionary, template, label.GetType());

            String text = (string)template.Clone();
            foreach (var el in replDictionary.Keys)
            {
                // Получили объект для загрузки данных
                Object val = null;
                // A placeholder without a matching property leaves val null, so it is replaced by
                // an empty string unless it is one of the count placeholders.
                if (replDictionary[el] != null) val = replDictionary[el].GetValue(label, null);
                String str = string.Empty;

                //для количества
                if (el == "{LABEL_COUNT}" || el== "{PR_COUNT}") str = quantity.ToString();
                else
                    if (val != null)
                {
                    str = val.ToString();

                    Match propName = propNameReg.Match(el);
                    if (propName != null && !string.IsNullOrEmpty(propName.Groups["Length"].Value))
                    {
                        // A to of 0 is treated as no range, so only the first len characters are
                        // kept.
                        int len = MetaData.Core.Utils.GetInt(propName.Groups["Length"].Value);
                        int to = MetaData.Core.Utils.GetInt(propName.Groups["To"].Value);
                        // A value no longer than len is kept as is for {X:N}, so {X:5} on "ABC" prints
                        // "ABC"; for {X:N-M} the offset lies past its end, so it becomes empty.
                        if (str.Length <= len) { if (to != 0) str = string.Empty; }
                        else
                        {
                            // Worked examples on "ABCDEF": {X:3} gives "ABC"; {X:2-3} gives
                            // Substring(2,3) = "CDE"; {X:2-5} runs past the end and gives
                            // Substring(2,4) = "CDEF". So with a To value, Length is the start
                            // offset and To is the count.
                            if (to == 0) str = str.Substring(0,len);
                            else
                                if (len + to < str.Length) str = str.Substring(len, to);
                                else str = str.Substring(len, str.Length - len);
                        }
                    }
                }
                // Double quotes in the value become single quotes before substitution, and Replace
                // swaps every occurrence of the placeholder in the text.
                text = text.Replace(el, str.Replace("\"", "'"));
            }


            sb.Append(text);
        }

        public void Execute(ralraRex.LabelPrinting.BusinessObjects.DirectPrinterPort port )
        {
            // Both files sit beside the executable and are overwritten on each call.
            string fileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "directPrint.dat");
            string batFileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "directPrint.bat");

            // The bytes written in code page 1251 are what the copy sends to the port.
            using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.GetEncoding(1251)))
                sw.WriteLine(sb.ToString());

            // Emptying the buffer here makes the next Prepare start a new batch.
            sb.Length = 0;

            using (StreamWriter sw = new StreamWriter(batFileName, false, Encoding.GetEncoding(1251)))
            {
                // The batch file copies the data file to the destination named by port.ToString();
                // it is then started in a hidden window.
                sw.WriteLine(string.Format("copy \"{0}\" \"{1}\"", fileName, port.ToString()));
            }
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(batFileName) { WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden });

            LABEL_PRINT_ITEM_BL lpi = new LABEL_PRINT_ITEM_BL();
            lpi.SetPrinted(_lpea);
        }
    }
}

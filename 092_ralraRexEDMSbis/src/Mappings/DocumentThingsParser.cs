/*
 * Extracts a document's total and VAT amount. The total comes from the document's Sum string, or
 * from the first attachment name that contains "сумму". The VAT is taken from the first attachment
 * name that contains "НДС", first by cutting out the text that follows it and then by regex. All
 * parsing goes through one cloned invariant culture that the constructor configures, and any value
 * that cannot be parsed ends up as 0.
 */
namespace ralraRex.EDM.Sbis.Mappings
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using ralraRex.EDM.Sbis.Models;

    /// <summary>
    /// Представляет возможность извлечения информации из сущности Документа.
    /// </summary>
    internal class DocumentThingsParser
    {
        /// <summary>
        /// Культура юнайтед стейтс
        /// </summary>
        private readonly CultureInfo usaCulture = (CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();

        /// <summary>
        /// Regex для извлечения суммы
        /// </summary>
        private readonly Regex rxSum = new Regex(@"на\s+сумму\s+([\s\d]+\.(?:\d){2,4})\s*р\.", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Regex для извлечения НДС
        /// </summary>
        private readonly Regex rxVat = new Regex(@".*НДС\s+([\s\d]+\.(?:\d){2,4})\s*р\.", RegexOptions.Compiled);

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DocumentThingsParser" />.
        /// </summary>
        internal DocumentThingsParser()
        {
            usaCulture.NumberFormat.NumberDecimalSeparator = ".";
            // With a space as the group separator and NumberStyles.Any, "12 345.67" parses to
            // 12345.67.
            usaCulture.NumberFormat.NumberGroupSeparator = " ";
            usaCulture.NumberFormat.NumberDecimalDigits = 2;
        }

        /// <summary>
        /// Извлекает инфо о сумме счета из имени аттачмента.
        /// </summary>
        /// <param name="attachmentList">Список аттачментов.</param>
        /// <returns>Строку с суммой из сервисных полей.</returns>
        internal string ParseSumFromAttachment(DocflowObjectList<Sbis.Models.Attachment> attachmentList)
        {
            string result = string.Empty;
            var attachment = attachmentList.List.FirstOrDefault(a => a.Name.Contains("сумму"));
            if (attachment != null)
            {
                // For "на сумму 12 345.67 р." group 1 is "12 345.67". A value with no dot and 2 to
                // 4 decimals, such as "100 р.", does not match and yields an empty string.
                var matches = this.rxSum.Matches(attachment.Name);
                if (matches.Count > 0 && matches[0].Groups.Count >= 2)
                {
                    var s = matches[0].Groups[1].Value;
                    result = s.Replace(" ", string.Empty);
                }
            }

            return result;
        }

        /// <summary>
        /// Получает сумму смердженного документа.
        /// </summary>
        /// <param name="src">Исходный объект.</param>
        /// <returns>Сумму.</returns>
        internal decimal ParseSum(Sbis.Models.Document src)
        {
            decimal sum = 0.0m;
            // Sum is used first, and the attachment name is read only when Sum is blank or not a
            // number.
            if (string.IsNullOrWhiteSpace(src.Sum) ||
                !decimal.TryParse(src.Sum, NumberStyles.Any, this.usaCulture, out sum))
            {
                var amount = this.ParseSumFromAttachment(src.AttachmentList);
                // An empty string from the attachment fails to parse and leaves sum at 0.
                decimal.TryParse(amount, NumberStyles.Any, this.usaCulture, out sum);
            }

            return sum;
        }

        /// <summary>
        /// Извлекает инфо об НДС из имени аттачмента.
        /// </summary>
        /// <param name="src">Исходный объект.</param>
        /// <returns>Значение НДС.</returns>
        internal decimal ParseVat(Sbis.Models.Document src)
        {
            decimal result = 0.0m;
            var attachment = src.AttachmentList.List.FirstOrDefault(a => a.Name.Contains("НДС"));
            if (attachment != null && !attachment.Name.Contains("без НДС"))
            {
                int ndsIndex = attachment.Name.IndexOf("НДС", StringComparison.InvariantCulture);
                // posVat points just past the three letters of "НДС".
                int posVat = ndsIndex + 3;
                var charArray = attachment.Name.ToCharArray();
                Array.Reverse(charArray);
                var reverseAttachmentName = new string(charArray);
                // posOfRub is the length of the tail from the last space to the end, e.g. 3 for "
                // р.".
                var posOfRub = reverseAttachmentName.IndexOf(" ", StringComparison.InvariantCulture) + 1;
                // For "...НДС 200.00 р." the text after posVat is " 200.00 р." (10 chars).
                // Subtracting 3 gives 7, which cuts out " 200.00".
                var diff = attachment.Name.Count() - posVat - posOfRub;
                var vatString = string.Empty;
                try
                {
                    // A negative length, which happens when "НДС" falls inside the last word,
                    // throws. The exception is swallowed and vatString stays empty.
                    vatString = attachment.Name.Substring(posVat, diff).Replace(" ", string.Empty);
                }
                catch
                {
                }

                bool parseSucceeded = false;
                // Strings of 0 or 1 characters skip this parse and go to the regex.
                if (vatString.Length > 1)
                {
                    parseSucceeded = decimal.TryParse(vatString, NumberStyles.Any, this.usaCulture, out result);
                }

                if (!parseSucceeded)
                {
                    // The greedy ".*" makes the regex use the last "НДС" that is followed by an
                    // amount and "р.". Unlike rxSum, this match is case-sensitive.
                    var matches = this.rxVat.Matches(attachment.Name);
                    if (matches.Count > 0 && matches[0].Groups.Count >= 2)
                    {
                        var s = matches[0].Groups[1].Value;
                        decimal.TryParse(s, NumberStyles.Any, this.usaCulture, out result);
                    }
                }
            }

            return result;
        }
    }
}

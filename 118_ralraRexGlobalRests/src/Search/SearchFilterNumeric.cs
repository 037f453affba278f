/*
 * Turns a typed number or number range into a row filter expression for one field.
 * SearchFilterNumeric is a thin adapter: IsMatch and GetFilter each build a fresh NumRange from
 * the text, which does all its parsing in its constructor, so no parsed state is kept between
 * calls.
 */
using System;
using System.Globalization;

namespace ralraRex.GlobalRests.Search
{
    public class NumRange
    {
        /// <summary>
        /// Both bounds use decimal.MinValue to mean not set; a single value fills only num1.
        /// </summary>
        decimal num1;
        decimal num2;

        public NumRange(String text)
        {
            this.num1 = decimal.MinValue;
            this.num2 = decimal.MinValue;

            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            // Commas become points so "1,5" and "1.5" parse alike; a value counts only if it
            // contains a point, so "15" leaves both bounds unset.
            text = text.Replace(',', '.');

            string[] parts = text.Split('-');
            // A range like "1.5-2.5" needs both sides to contain a point and parse; if either side
            // fails, both bounds are reset so no half range survives.
            if (parts.Length == 2 && parts[0].IndexOf('.') >= 0 && parts[1].IndexOf('.') >= 0)
            {
                if (!this.GetDecimal(parts[0], out this.num1))
                {
                    this.num1 = decimal.MinValue;
                    this.num2 = decimal.MinValue;
                    return;
                }

                if (!this.GetDecimal(parts[1], out this.num2))
                {
                    this.num1 = decimal.MinValue;
                    this.num2 = decimal.MinValue;
                    return;
                }
            }
            else
                if (parts.Length == 1 && parts[0].IndexOf('.') >= 0 && !GetDecimal(parts[0], out this.num1))
                {
                    this.num1 = decimal.MinValue;
                    this.num2 = decimal.MinValue;
                    return;
                }
        }

        bool GetDecimal(string val, out decimal value)
        {
            return decimal.TryParse(val, NumberStyles.Any, ralraRex.MetaData.Core.Utils.CultureInfoEn, out value);
        }

        public decimal Num1 { get { return num1; } }
        public decimal Num2 { get { return num2; } }

        public bool IsMatch()
        {
            // Since a set num1 alone is enough, this returns true whenever num1 parsed.
            if ((this.num1 > decimal.MinValue) && (this.num2 > decimal.MinValue)) return true;
            if (this.num1 > decimal.MinValue) return true;
            return false;
        }

        public string Expression(string fieldName)
        {
            string filter = null;

            if ((this.num1 > decimal.MinValue) && (this.num2 > decimal.MinValue)) // num1-num2
            {
                // For "1.5-2.5" this gives a BETWEEN on the bracketed field with 1.5 and 2.5 as
                // formatted by SqlNumber.
                filter = string.Format("[{0}] BETWEEN {1} AND {2}", fieldName, ralraRex.MetaData.Core.Utils.SqlNumber(this.num1), ralraRex.MetaData.Core.Utils.SqlNumber(this.num2));
            }
            else
                if ((this.num1 > decimal.MinValue)) // num1
                {
                    filter = string.Format("[{0}] = {1}", fieldName, ralraRex.MetaData.Core.Utils.SqlNumber(this.num1));
                }

            // With no bounds set, this always-false condition makes the filter match no rows
            // instead of returning null.
            if(string.IsNullOrEmpty(filter))
                filter = string.Format("[{0}] IS NULL AND [{0}] IS NOT NULL", fieldName);

            return filter;
        }
    }



    public class SearchFilterNumeric : ISearchFilter
    {
        // numeric filters: 1.5, 1.5-2.5

        string name;
        string fieldName;
        SearchFilterType filterType = SearchFilterType.Number;

        public SearchFilterNumeric(string name, string fieldName)
        {
            this.name = name;
            this.fieldName = fieldName;
        }

        public override string ToString()
        {
            return name;
        }

        #region ISearchFilter Members

        public SearchFilterType SearchType
        {
            get { return filterType; }
        }

        public bool IsMatch(string text)
        {
            NumRange ru = new NumRange(text);
            return ru.IsMatch();
        }


        public string GetFilter(ISearchFilterHost fc)
        {
            NumRange nr = new NumRange(fc.FilterText);
            return nr.Expression(this.fieldName);
        }

        #endregion
    }
}

/*
 * Builds a LIKE filter for one text field, choosing substring or starts-with matching from the
 * host's flag.
 */
using System;

namespace ralraRex.GlobalRests.Search
{
    public class SearchFilterText : ISearchFilter
    {
        string name;
        string fieldName;
        /// <summary>
        /// Never assigned, so SearchType reports the default Text.
        /// </summary>
        SearchFilterType stockFilterType;

        public SearchFilterText(string name, string fieldName)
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
            get { return stockFilterType; }
        }

        public bool IsMatch(string text)
        {
            return true; // always
        }



        public string GetFilter(ISearchFilterHost fc)
        {
            ralraRex.MetaData.Core.ELikeTextOption like = fc.IsSubstring ? ralraRex.MetaData.Core.ELikeTextOption.Substring : ralraRex.MetaData.Core.ELikeTextOption.StartWith;

            string filterText = ralraRex.MetaData.Core.Utils.LikeFilter(like, fc.FilterText);

            // Unlike the numeric filter, the field name is not wrapped in brackets, and the
            // pattern comes wholly from LikeFilter.
            string flt = String.Format("{0} LIKE '{1}'", fieldName, filterText);

            return flt;
        }

        #endregion
    }
}

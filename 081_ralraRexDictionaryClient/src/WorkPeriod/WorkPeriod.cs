/*
 * Plain data holder for a work period: start and end dates, a user name, and modification and
 * close dates, usable as a table editor item. Each date field starts as DateTime.MinValue, and
 * IsNullOrEmpty treats that value as unset.
 */
using ralraRex.MetaData.Core;
using System;
using ralraRex.MetaData.Core.MetaGe;


namespace ralraRex.Dictionary.Client.WorkPeriod
{
    public class WorkPeriod : ITableEditorItem
    {
        /// <summary>
        /// A period counts as empty when it is null or when both DATE_FROM and DATE_TO are still
        /// DateTime.MinValue. One set date is enough to make it non-empty: a set DATE_FROM with
        /// DATE_TO left at MinValue returns false. The &amp;&amp; binds tighter than ||.
        /// </summary>
        public static Boolean IsNullOrEmpty(WorkPeriod period)
        {
            return period == null
                || period.DATE_FROM == DateTime.MinValue && period.DATE_TO == DateTime.MinValue;
        }

        private System.DateTime date_from = new DateTime();

        public System.DateTime DATE_FROM
        {
            get { return date_from; }
            set { date_from = value; }
        }

        private System.DateTime date_to = new DateTime();

        public System.DateTime DATE_TO
        {
            get { return date_to; }
            set { date_to = value; }
        }

        string user_name;

        public string USER_NAME
        {
            get { return user_name; }
            set { user_name = value; }
        }

        private System.DateTime date_modified = new DateTime();

        public System.DateTime DATE_MODIFIED
        {
            get { return date_modified; }
            set { date_modified = value; }
        }

        private System.DateTime date_close = new DateTime();

        public System.DateTime DATE_CLOSE
        {
            get { return date_close; }
            set { date_close = value; }
        }
    }
}

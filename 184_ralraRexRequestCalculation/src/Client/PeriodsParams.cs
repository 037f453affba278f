/*
 * Holds up to three date ranges for analysis. A new instance fills only the first range, ending
 * now and starting 13 days earlier; the other bounds keep their default value. ToXml writes a
 * range's dates only when they lie after DateIntervalControl.MIN_DATE, and FromXml reads all six
 * back unconditionally. ToString builds a comma-separated summary using its own bounds,
 * DateTime.MinValue and 1 Jan 2100.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Request.Calculation.Client
{
    /// <summary>
    /// Периоды для анализа
    /// </summary>
    public class PeriodsParams : IRequestParam
    {
        private DateTime dateFrom1;
        private DateTime dateFrom2;
        private DateTime dateFrom3;
        private DateTime dateTo1;
        private DateTime dateTo2;
        private DateTime dateTo3;

        public PeriodsParams() : this(true)
        {
        }
        /// <summary>
        /// With isNew false, all six dates stay at default(DateTime), which is DateTime.MinValue.
        /// </summary>
        public PeriodsParams(bool isNew)
        {
            if (isNew)
            {
                dateTo1 = DateTime.Now;
                // Going back 13 days makes the first range cover 14 calendar days counting both
                // ends, for example from the 1st to the 14th.
                dateFrom1 = dateTo1.AddDays(-13);
            }
        }

        /// <summary>
        /// 3 период. Дата "до"
        /// </summary>
        public DateTime DateTo3
        {
            get { return dateTo3; }
            set { dateTo3 = value; }
        }
        /// <summary>
        /// 3 период. Дата "от"
        /// </summary>
        public DateTime DateFrom3
        {
            get { return dateFrom3; }
            set { dateFrom3 = value; }
        }
        /// <summary>
        /// 2 период. Дата "до"
        /// </summary>
        public DateTime DateTo2
        {
            get { return dateTo2; }
            set { dateTo2 = value; }
        }
        /// <summary>
        /// 2 период. Дата "от"
        /// </summary>
        public DateTime DateFrom2
        {
            get { return dateFrom2; }
            set { dateFrom2 = value; }
        }
        /// <summary>
        /// 1 период. Дата "от"
        /// </summary>
        public DateTime DateFrom1
        {
            get { return dateFrom1; }
            set { dateFrom1 = value; }
        }
        /// <summary>
        /// 1 период. Дата "до"
        /// </summary>
        public DateTime DateTo1
        {
            get { return dateTo1; }
            set { dateTo1 = value; }
        }

        #region IRequestParam Members

        public void ToXml(System.Xml.XmlNode root)
        {
            // An end date is written only inside its start's check. A range whose start is at or
            // before MIN_DATE is therefore left out entirely, even if it has an end after
            // MIN_DATE.
            if (dateFrom1.Date > Controls.DateIntervalControl.MIN_DATE)
            {
                // Only the date part is written; the time of day taken from DateTime.Now in the
                // constructor is dropped.
                Utils.AddNode(root, "DATE_FROM1", dateFrom1.Date);
                if (dateTo1.Date > Controls.DateIntervalControl.MIN_DATE)
                {
                    Utils.AddNode(root, "DATE_TO1", dateTo1.Date);
                }
            }
            if (dateFrom2.Date > Controls.DateIntervalControl.MIN_DATE)
            {
                Utils.AddNode(root, "DATE_FROM2", dateFrom2.Date);
                if (dateTo2.Date > Controls.DateIntervalControl.MIN_DATE)
                {
                    Utils.AddNode(root, "DATE_TO2", dateTo2.Date);
                }
            }
            if (dateFrom3.Date > Controls.DateIntervalControl.MIN_DATE)
            {
                Utils.AddNode(root, "DATE_FROM3", dateFrom3.Date);
                if (dateTo3.Date > Controls.DateIntervalControl.MIN_DATE)
                {
                    Utils.AddNode(root, "DATE_TO3", dateTo3.Date);
                }
            }
        }

        public void FromXml(System.Xml.XmlNode root)
        {
            // All six fields are overwritten, so values set by the constructor do not survive a
            // load. What a missing node yields depends on Utils.GetDate.
            dateFrom1 = Utils.GetDate(root, "DATE_FROM1");
            dateTo1 = Utils.GetDate(root, "DATE_TO1");
            dateFrom2 = Utils.GetDate(root, "DATE_FROM2");
            dateTo2 = Utils.GetDate(root, "DATE_TO2");
            dateFrom3 = Utils.GetDate(root, "DATE_FROM3");
            dateTo3 = Utils.GetDate(root, "DATE_TO3");
        }

        public string Name
        {
            get { return "Периоды для анализа"; }
        }

        public string ClassName
        {
            get { return "PeriodsParams"; }
        }

        public RequestParameterType ParamType
        {
            get { return RequestParameterType.Db; }
        }

        #endregion

        public override string ToString()
        {
            string s = string.Empty;

            // Display uses DateTime.MinValue and 1 Jan 2100 as the unset markers, not the MIN_DATE
            // constant used by ToXml.
            if (dateFrom1.Date > DateTime.MinValue)
            {
                s += dateFrom1.Date.ToShortDateString();
                s += "-";
            }

            // For the first range, the end is printed whenever it is before 2100, with no lower
            // bound check. Ranges 2 and 3 also require the end to be after DateTime.MinValue.
            if (dateTo1.Date < new DateTime(2100, 1, 1))
            {
                s += dateTo1.Date.ToShortDateString();
            }

            if (dateFrom2.Date > DateTime.MinValue)
            {
                // Ranges 2 and 3 get a leading ", " only when something was already written, so
                // two set ranges read as "A-B, C-D".
                if (s != string.Empty)
                {
                    s += ", ";
                }
                s += dateFrom2.Date.ToShortDateString();
                s += "-";
            }

            if (dateTo2.Date > DateTime.MinValue && dateTo2.Date < new DateTime(2100, 1, 1))
            {
                s += dateTo2.Date.ToShortDateString();
            }

            if (dateFrom3.Date > DateTime.MinValue)
            {
                if (s != string.Empty)
                {
                    s += ", ";
                }
                s += dateFrom3.Date.ToShortDateString();
                s += "-";
            }

            if (dateTo3.Date > DateTime.MinValue && dateTo3.Date < new DateTime(2100, 1, 1))
            {
                s += dateTo3.Date.ToShortDateString();
            }

            return string.Format("{0}: {1}", Name, s);
           
        }
    }
}

/*
 * Wraps a list of marginality bands, builds it from an XML string and finds the band that contains
 * a value; FromXml turns each child of the document element into one band and feeds it every
 * grandchild node.
 */
namespace ralraRex.Client.Core.Constants
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class MarginalitySummaryRanges
    {
        public List<MarginalitySummaryRange> MarginalitySummaryRangeList { get; set; }

        public MarginalitySummaryRanges(List<MarginalitySummaryRange> marginalitySummaryList)
        {
            MarginalitySummaryRangeList = marginalitySummaryList;
        }

        /// <summary>
        /// Rounds first, then returns the first band with Down &lt; value &lt;= Up, so a value
        /// equal to Down belongs to the band below. For example, with bands (0,10] and (10,20] and
        /// precise 2, 10.004 becomes 10.00 and falls in the first band. Returns null when the list
        /// is null or empty, or when no band matches.
        /// </summary>
        public MarginalitySummaryRange GetMarginalitySummaryRange(decimal marginalitySummary, int precise)
        {
            marginalitySummary = Math.Round(marginalitySummary, precise);
            if (MarginalitySummaryRangeList != null && MarginalitySummaryRangeList.Count > 0)
            {
                return MarginalitySummaryRangeList.Find(x => x.Down < marginalitySummary && marginalitySummary <= x.Up);
            }
            return null;
        }

        public static MarginalitySummaryRanges FromXml(string xmlString)
        {
            List<MarginalitySummaryRange> list = new List<MarginalitySummaryRange>();
            // Any parse or conversion failure is swallowed and yields null, never a partial list.
            try
            {
                //список записей
                var doc = new XmlDocument();
                doc.LoadXml(xmlString);
                foreach (XmlNode root in doc.DocumentElement.ChildNodes)
                {
                    //одна настройка
                    MarginalitySummaryRange summaryRange = new MarginalitySummaryRange();
                    foreach (XmlNode node in root.ChildNodes)
                    {
                        summaryRange.FromXml(node);
                    }
                    list.Add(summaryRange);
                }
                return new MarginalitySummaryRanges(list);
            }
            catch
            {
            }
            return null;

        }
        public static string CODE_MARGINALITY_SUMMARY_RANGE_COLOR = "MARGINALITY_SUMMARY_RANGE_COLOR";
    }
}

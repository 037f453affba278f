/*
 * Stores a grid's column sort order as a list of field names with ascending flags, and round-trips
 * it through XML encoded as Base64 text. Build it from a grid's sort info, Serialize it for
 * storage, then Deserialize and call GetSortOptions against a grid view to restore the order.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace ralraRex.GlobalRests {
    [Serializable()]
    public class SortingOptions {
        public List<SortingColumnOptions> Columns = new List<SortingColumnOptions>();

        public SortingOptions () {
        }

        public SortingOptions (List<GridColumnSortInfo> fSortOptions) {
            if (fSortOptions != null) {
                SortingColumnOptions sort;
                foreach (GridColumnSortInfo info in fSortOptions) {
                    sort = new SortingColumnOptions();
                    sort.FieldName = info.Column.FieldName;
                    // Any order other than Ascending, including none, is stored as false and comes
                    // back as Descending.
                    sort.IsAscending = info.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending;
                    Columns.Add(sort);
                }
            }
        }

        public static string Serialize (SortingOptions so) {
            System.Xml.Serialization.XmlSerializer formatter = new System.Xml.Serialization.XmlSerializer(typeof(SortingOptions));
            using (System.IO.MemoryStream strm = new System.IO.MemoryStream()) {
                formatter.Serialize(strm, so);
                return Convert.ToBase64String(strm.ToArray());
            }
        }

        public static SortingOptions Deserialize (string s) {
            // Bad Base64, malformed XML or a wrong root element all land in the catch and yield an
            // empty options object, not null.
            try {
                using (System.IO.MemoryStream strm = new System.IO.MemoryStream(Convert.FromBase64String(s))) {
                    strm.Seek(0, System.IO.SeekOrigin.Begin);
                    System.Xml.Serialization.XmlSerializer formatter = new System.Xml.Serialization.XmlSerializer(typeof(SortingOptions));
                    System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
                    // Documents carrying a DTD are rejected and no external resources are resolved
                    // while reading.
                    settings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(strm, settings)) {
                        return formatter.Deserialize(reader) as SortingOptions;
                    }
                }
            }
            catch {
                return new SortingOptions();
            }
        }

        public List<GridColumnSortInfo> GetSortOptions (GridView gv) {
            List<GridColumnSortInfo> srt = new List<GridColumnSortInfo>();

            foreach (SortingColumnOptions sort in Columns) {
                // Columns are looked up by field name in the target view, so restoring depends on
                // that view having the same fields.
                srt.Add(new GridColumnSortInfo(gv.Columns[sort.FieldName], sort.IsAscending ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.Descending));
            }
            // An empty list is reported as null.
            if (srt.Count > 0) return srt;
            return null;
        }
    }

    [Serializable()]
    public class SortingColumnOptions {
        public string FieldName;
        public bool IsAscending;
    }
}

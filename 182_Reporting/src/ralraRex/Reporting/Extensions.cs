/*
 * Extension methods move an XtraReport's layout to and from a store reached through
 * MetaExternReport_BL, keyed by a type name. Loading applies stored bytes only when some exist;
 * saving serializes the layout into memory first.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using System.IO;
using ralraRex.MetaData;

namespace ralraRex.Reporting
{
    public static class Extensions
    {
        public static bool LoadLayoutFromDb(this XtraReport rep, string typeName)
        {
            byte[] layout = rep.GetLayoutFromDb(typeName);
            // A null or empty result counts as no saved layout, so the report keeps its current
            // layout and false is returned.
            bool bExists = layout != null && layout.Length > 0;
            if (bExists)
            {
                using (MemoryStream ms = new MemoryStream(layout))
                {
                    ms.Position = 0;
                    rep.LoadLayout(ms);
                }
            }

            return bExists;
        }

        public static byte[] GetLayoutFromDb(this XtraReport rep, string typeName)
        {
            MetaExternReport_BL busi = new MetaExternReport_BL();
            return busi.GetCustomLayout(typeName);
        }

        public static void SaveLayoutToDb(this XtraReport rep, string typeName)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                MetaExternReport_BL busi = new MetaExternReport_BL();
                rep.SaveLayout(ms);
                // SaveLayout leaves the position at the end, so rewind before handing the stream
                // on.
                ms.Position = 0;
                busi.SaveCustomLayout(ms, typeName);
            }
        }

        //删除布局
        public static void ResetLayoutInDb(this XtraReport rep, string typeName)
        {
            MetaExternReport_BL busi = new MetaExternReport_BL();
            // The cast selects the MemoryStream overload for the null argument.
            busi.SaveCustomLayout((MemoryStream)null, typeName);
        }
    }
}

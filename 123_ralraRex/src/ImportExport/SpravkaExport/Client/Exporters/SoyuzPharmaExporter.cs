/*
 * Writes business-layer data to a semicolon-separated text file in code page 1251: a [Header]
 * section with one date line, then a [Body] section with one 20-field line per row of the
 * dataset's second table. GetCurrentParams writes the supplier id set through ID_SUPPLIER into the
 * export parameters. The selection control is created lazily on first access and reused afterward.
 */
namespace ralraRex.ImportExport.SpravkaExport.Client.Exporters
{
    using ralraRex.CommonEx.DataAccess;
    using ralraRex.MetaData.Core;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    public class SoyuzPharmaExporter : ESFIExporter
    {
        private UCSoyuzFarmaSelection control;
        private long id_supplier;

        public override IHandlerSelectionControl HandlerSelectionControl
        {
            get
            {
                // The control is created once per exporter and returned on later reads.
                if (this.control == null)
                {
                    this.control = new UCSoyuzFarmaSelection();
                }
                return this.control;
            }
        }

        public long ID_SUPPLIER
        {
            get
            {
                return this.id_supplier;
            }
            set
            {
                this.id_supplier = value;
            }
        }

        public override XmlDocument GetCurrentParams(out XmlNode root)
        {
            XmlDocument currentParams = base.GetCurrentParams(out root);
            // The supplier id is appended under the root node that the base method returned,
            // alongside the base parameters.
            Utils.AddNode(root, "ID_SUPPLIER", this.id_supplier);
            return currentParams;
        }

        public override bool ExportCurrent(XmlDocument doc, out string err, out string tempFilePath)
        {
            err = string.Empty;
            // Only the base name of a fresh system temp file is reused; the file goes into
            // Utils.TempDir() with an .sst extension.
            tempFilePath = Path.Combine(Utils.TempDir(), Path.GetFileNameWithoutExtension(Path.GetTempFileName()) + ".sst");
            DataSet dsData = base.bl.GetDataSoyuzFarma(doc);
            using (StreamWriter sw = new StreamWriter(tempFilePath, false, Encoding.GetEncoding(1251)))
            {
                sw.WriteLine("[Header]");
                // The first table must hold at least one row. Its DATE is written as
                // day.month.year, followed by four empty fields.
                sw.WriteLine("{0:dd.MM.yyyy};;;;", Utils.GetDate(dsData.Tables[0].Rows[0], "DATE"));
                sw.WriteLine("[Body]");
                // With only one table, the file ends after the [Body] marker.
                if (dsData.Tables.Count > 1)
                {
                    foreach (DataRow dr in dsData.Tables[1].Rows)
                    {
                        string SUP_CODE = Utils.GetString(dr, "SUP_CODE");
                        // No EAN value is read from the row, so this field is always written
                        // empty.
                        string EAN_CODE = string.Empty;
                        string EGK_CODE = Utils.GetString(dr, "EGK_CODE");
                        string GOODS = Utils.GetString(dr, "GOODS");
                        string PRODUCER = Utils.GetString(dr, "PRODUCER");
                        string COUNTRY = Utils.GetString(dr, "COUNTRY");
                        decimal PRICE_SAL = Utils.GetDecimal(dr, "PRICE_SAL");
                        decimal PRICE_SUP = Utils.GetDecimal(dr, "PRICE_SUP");
                        decimal QTY = Utils.GetDecimal(dr, "QTY");

                        // Every line has 20 fields, each ending in ";". The empty EAN_CODE ({1})
                        // fills every unused column. The F2 format writes no group separators:
                        // 1234.5 becomes "1234,50" under ru-RU.
                        sw.Write("{0};{1};{2};{1};{1};{1};{1};{1};{1};{1};{1};{3};{4};{5};{6:F2};{7:F2};{8:F2};{1};{1};{1};", new object[] { SUP_CODE, EAN_CODE, EGK_CODE, GOODS, PRODUCER, COUNTRY, PRICE_SAL, PRICE_SUP, QTY });
                        // Write leaves the record open, and this call ends it with the writer's
                        // default line terminator.
                        sw.WriteLine();
                    }
                }
            }
            return true;
        }

        public override object Clone()
        {
            SoyuzPharmaExporter exporter = new SoyuzPharmaExporter();
            this.CopyTo(exporter);
            return exporter;
        }
    }
}

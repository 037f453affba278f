/*
 * Loads and stores SERIES rows with their CERTIFICATE children through IDataService, and links
 * series to lots and invoice lines. Read is the shared loader: one query for the series rows, then
 * one certificate query per series found. Save upserts the series by ID_SERIES_GLOBAL, reads back
 * its ID_SERIES, and then upserts each certificate under that global id. Dates equal to
 * DateTime.MinValue are written as NULL. Param is also used by REG_CERT_BL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.CommonEx.Series.New.BusinessObject;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.Series.New.Server
{
    /// <summary>
    /// Серии товара (таблица SERIES) с их сертификатами (CERTIFICATE): чтение, сохранение и
    /// привязка серии к партии или строке документа (колонка ID_SERIES).
    /// </summary>
    public class SERIES_BL
    {
        /// <summary>
        /// Read takes values by these column names, so each one it reads must stay in this list.
        /// </summary>
        private const string SeriesColumns = "ID_SERIES, ID_SERIES_GLOBAL, ID_GOODS, SERIES_NUMBER, BEST_BEFORE, DATE_PRODUCTION";
        /// <summary>
        /// Serves both as the certificate SELECT list and as the INSERT column list in Save, where
        /// its order must match the VALUES list.
        /// </summary>
        private const string CertificateColumns = "ID_CERTIFICATE_GLOBAL, ID_SERIES_GLOBAL, CERT_NUMBER, CERT_DATE, CERT_END_DATE, ISSUED_BY, CERT_OWN";

        private readonly IDataService dataService;

        public SERIES_BL()
            : this(new DataService_BL())
        {
        }

        public SERIES_BL(IDataService dataService)
        {
            // A null service is stored as is, and the first query then throws
            // NullReferenceException.
            this.dataService = dataService;
        }

        /// <summary>Серия с её сертификатами; null, если её нет.</summary>
        public SERIES Load(long idSeries)
        {
            List<SERIES> list = Read("SELECT " + SeriesColumns + " FROM dbo.SERIES WHERE ID_SERIES = @ID_SERIES",
                Param("@ID_SERIES", idSeries));
            // Only the first matching series is returned.
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// Серии товара idGoods с номером number и сроком годности bestBefore (без срока - любым);
        /// found - нашлась ли хотя бы одна.
        /// </summary>
        public List<SERIES> GetSeriesLoadBySeriesNumber(string number, long idGoods, DateTime bestBefore, out bool found)
        {
            // A NULL @BEST_BEFORE turns off the date filter. With a date, only series whose
            // BEST_BEFORE equals that day match.
            List<SERIES> list = Read("SELECT " + SeriesColumns + @" FROM dbo.SERIES
WHERE ID_GOODS = @ID_GOODS AND SERIES_NUMBER = @SERIES_NUMBER AND (@BEST_BEFORE IS NULL OR BEST_BEFORE = @BEST_BEFORE)",
                Param("@ID_GOODS", idGoods), Param("@SERIES_NUMBER", number ?? string.Empty),
                Param("@BEST_BEFORE", bestBefore == DateTime.MinValue ? (object)DBNull.Value : bestBefore.Date));
            found = list.Count > 0;
            return list;
        }

        /// <summary>
        /// Сохраняет серию и её сертификаты (новой серии - с новым глобальным кодом) и ставит
        /// серии её ID_SERIES. assign - сразу привязать серию к партии idLotGlobal.
        /// </summary>
        public void Save(SERIES series, bool assign, Guid idLotGlobal)
        {
            // The Guid is assigned before the query, so the object and the row share it even on
            // the first save.
            if (series.ID_SERIES_GLOBAL == Guid.Empty)
                series.ID_SERIES_GLOBAL = Guid.NewGuid();
            // The upsert produces no result set, so the closing SELECT returns the row's ID_SERIES
            // whether it was inserted or updated.
            DataSet ds = dataService.Execute(@"IF EXISTS (SELECT 1 FROM dbo.SERIES WHERE ID_SERIES_GLOBAL = @ID_SERIES_GLOBAL)
    UPDATE dbo.SERIES SET ID_GOODS = @ID_GOODS, SERIES_NUMBER = @SERIES_NUMBER, BEST_BEFORE = @BEST_BEFORE,
        DATE_PRODUCTION = @DATE_PRODUCTION WHERE ID_SERIES_GLOBAL = @ID_SERIES_GLOBAL
ELSE
    INSERT INTO dbo.SERIES (ID_SERIES_GLOBAL, ID_GOODS, SERIES_NUMBER, BEST_BEFORE, DATE_PRODUCTION)
    VALUES (@ID_SERIES_GLOBAL, @ID_GOODS, @SERIES_NUMBER, @BEST_BEFORE, @DATE_PRODUCTION)
SELECT ID_SERIES FROM dbo.SERIES WHERE ID_SERIES_GLOBAL = @ID_SERIES_GLOBAL",
                new List<MetaParameter>
                {
                    Param("@ID_SERIES_GLOBAL", series.ID_SERIES_GLOBAL),
                    Param("@ID_GOODS", series.ID_GOODS),
                    Param("@SERIES_NUMBER", series.SERIES_NUMBER ?? string.Empty),
                    Param("@BEST_BEFORE", DateOrNull(series.BEST_BEFORE)),
                    Param("@DATE_PRODUCTION", DateOrNull(series.DATE_PRODUCTION))
                });
            // The id generated by the database is copied back onto the object.
            series.ID_SERIES = Utils.GetScalar(ds);
            foreach (CERTIFICATE certificate in series.Certificates)
            {
                if (certificate.ID_CERTIFICATE_GLOBAL == Guid.Empty)
                    certificate.ID_CERTIFICATE_GLOBAL = Guid.NewGuid();
                // Each certificate is tied to this series both in memory and in its row, even if
                // it came from another series.
                certificate.ID_SERIES_GLOBAL = series.ID_SERIES_GLOBAL;
                dataService.Execute(@"IF EXISTS (SELECT 1 FROM dbo.CERTIFICATE WHERE ID_CERTIFICATE_GLOBAL = @ID_CERTIFICATE_GLOBAL)
    UPDATE dbo.CERTIFICATE SET ID_SERIES_GLOBAL = @ID_SERIES_GLOBAL, CERT_NUMBER = @CERT_NUMBER, CERT_DATE = @CERT_DATE,
        CERT_END_DATE = @CERT_END_DATE, ISSUED_BY = @ISSUED_BY, CERT_OWN = @CERT_OWN WHERE ID_CERTIFICATE_GLOBAL = @ID_CERTIFICATE_GLOBAL
ELSE
    INSERT INTO dbo.CERTIFICATE (" + CertificateColumns + @")
    VALUES (@ID_CERTIFICATE_GLOBAL, @ID_SERIES_GLOBAL, @CERT_NUMBER, @CERT_DATE, @CERT_END_DATE, @ISSUED_BY, @CERT_OWN)",
                    new List<MetaParameter>
                    {
                        Param("@ID_CERTIFICATE_GLOBAL", certificate.ID_CERTIFICATE_GLOBAL),
                        Param("@ID_SERIES_GLOBAL", series.ID_SERIES_GLOBAL),
                        Param("@CERT_NUMBER", certificate.CERT_NUMBER ?? string.Empty),
                        Param("@CERT_DATE", DateOrNull(certificate.CERT_DATE)),
                        Param("@CERT_END_DATE", DateOrNull(certificate.CERT_END_DATE)),
                        Param("@ISSUED_BY", (object)certificate.ISSUED_BY ?? DBNull.Value),
                        Param("@CERT_OWN", (object)certificate.CERT_OWN ?? DBNull.Value)
                    });
            }
            // Linking happens only when assign is true and idLotGlobal is not empty. Otherwise the
            // caller links later with AssignToLot or Assign.
            if (assign && idLotGlobal != Guid.Empty)
                AssignToLot(idLotGlobal, series.ID_SERIES);
        }

        /// <summary>Ставит партии idLotGlobal серию idSeries.</summary>
        public void AssignToLot(Guid idLotGlobal, long idSeries)
        {
            // Only LOT is updated. Assign also covers invoice lines.
            dataService.Execute("UPDATE dbo.LOT SET ID_SERIES = @ID_SERIES WHERE ID_LOT_GLOBAL = @ID_GLOBAL",
                new List<MetaParameter> { Param("@ID_SERIES", idSeries), Param("@ID_GLOBAL", idLotGlobal) });
        }

        /// <summary>
        /// Ставит серию idSeries партии или строке приходной накладной с глобальным кодом idGlobal.
        /// </summary>
        public void Assign(Guid idGlobal, long idSeries)
        {
            // Both updates run in one call, and the id changes whichever table holds a row with
            // that global id.
            dataService.Execute(@"UPDATE dbo.LOT SET ID_SERIES = @ID_SERIES WHERE ID_LOT_GLOBAL = @ID_GLOBAL
UPDATE dbo.INVOICE_ITEM SET ID_SERIES = @ID_SERIES WHERE ID_INVOICE_ITEM_GLOBAL = @ID_GLOBAL",
                new List<MetaParameter> { Param("@ID_SERIES", idSeries), Param("@ID_GLOBAL", idGlobal) });
        }

        private List<SERIES> Read(string query, params MetaParameter[] parameters)
        {
            List<SERIES> list = new List<SERIES>();
            DataSet ds = dataService.Execute(query, new List<MetaParameter>(parameters));
            // No result set gives an empty list and issues no certificate queries.
            if (ds == null || ds.Tables.Count == 0)
                return list;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                SERIES series = new SERIES();
                series.ID_SERIES = row.GetLong("ID_SERIES");
                series.ID_SERIES_GLOBAL = row.GetGuid("ID_SERIES_GLOBAL");
                series.ID_GOODS = row.GetLong("ID_GOODS");
                series.SERIES_NUMBER = row.GetString("SERIES_NUMBER");
                series.BEST_BEFORE = row.GetDate("BEST_BEFORE");
                series.DATE_PRODUCTION = row.GetDate("DATE_PRODUCTION");
                list.Add(series);
            }
            // Certificates are loaded in a second pass, after every series row has been read.
            foreach (SERIES series in list)
            {
                DataSet certificates = dataService.Execute(
                    "SELECT " + CertificateColumns + " FROM dbo.CERTIFICATE WHERE ID_SERIES_GLOBAL = @ID_SERIES_GLOBAL",
                    new List<MetaParameter> { Param("@ID_SERIES_GLOBAL", series.ID_SERIES_GLOBAL) });
                if (certificates == null || certificates.Tables.Count == 0)
                    continue;
                foreach (DataRow row in certificates.Tables[0].Rows)
                {
                    CERTIFICATE certificate = new CERTIFICATE();
                    certificate.ID_CERTIFICATE_GLOBAL = row.GetGuid("ID_CERTIFICATE_GLOBAL");
                    // The series id comes from the parent object rather than from the row.
                    certificate.ID_SERIES_GLOBAL = series.ID_SERIES_GLOBAL;
                    certificate.CERT_NUMBER = row.GetString("CERT_NUMBER");
                    certificate.CERT_DATE = row.GetDate("CERT_DATE");
                    certificate.CERT_END_DATE = row.GetDate("CERT_END_DATE");
                    certificate.ISSUED_BY = row.GetString("ISSUED_BY");
                    certificate.CERT_OWN = row.GetString("CERT_OWN");
                    series.Certificates.Add(certificate);
                }
            }
            return list;
        }

        /// <summary>
        /// DateTime.MinValue marks a missing date and becomes NULL in the database.
        /// </summary>
        private static object DateOrNull(DateTime date)
        {
            return date == DateTime.MinValue ? (object)DBNull.Value : date;
        }

        /// <summary>
        /// Every parameter is typed EDbType.Object and carries its value in Value2. The method is
        /// internal so REG_CERT_BL can build parameters the same way.
        /// </summary>
        internal static MetaParameter Param(string name, object value)
        {
            MetaParameter parameter = new MetaParameter();
            parameter.Name = name;
            parameter.Type = EDbType.Object;
            parameter.Value2 = value;
            return parameter;
        }
    }
}

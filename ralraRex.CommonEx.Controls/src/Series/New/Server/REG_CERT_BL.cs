/*
 * Reads, upserts and links registration certificates through IDataService, using parameters built
 * by SERIES_BL.Param. Rows are keyed only by ID_REG_CERT_GLOBAL. Save fills in a new Guid first,
 * so the caller's object keeps the key that was written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.CommonEx.Series.New.BusinessObject;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.Series.New.Server
{
    /// <summary>
    /// Регистрационные удостоверения (таблица REG_CERT) и их привязка к партии или строке
    /// приходной накладной (колонка ID_REG_CERT).
    /// </summary>
    internal class REG_CERT_BL
    {
        private readonly IDataService dataService;

        public REG_CERT_BL(IDataService dataService)
        {
            // With no service given, a new DataService_BL is used.
            this.dataService = dataService ?? new DataService_BL();
        }

        /// <summary>Удостоверение; null, если его нет.</summary>
        public REG_CERT Load(Guid idRegCertGlobal)
        {
            DataSet ds = dataService.Execute("SELECT ID_REG_CERT_GLOBAL, NAME, DATE, ORGAN FROM dbo.REG_CERT WHERE ID_REG_CERT_GLOBAL = @ID",
                new List<MetaParameter> { SERIES_BL.Param("@ID", idRegCertGlobal) });
            // No result set or no row gives null. Only the first row is read.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return null;
            DataRow row = ds.Tables[0].Rows[0];
            REG_CERT regCert = new REG_CERT();
            regCert.ID_REG_CERT_GLOBAL = row.GetGuid("ID_REG_CERT_GLOBAL");
            regCert.NAME = row.GetString("NAME");
            regCert.DATE = row.GetDate("DATE");
            regCert.ORGAN = row.GetString("ORGAN");
            return regCert;
        }

        /// <summary>Сохраняет удостоверение (новое - с новым глобальным кодом); его глобальный код.</summary>
        public Guid Save(REG_CERT regCert)
        {
            // The key is set on the passed object before writing, so a repeated Save updates the
            // same row instead of inserting again.
            if (regCert.ID_REG_CERT_GLOBAL == Guid.Empty)
                regCert.ID_REG_CERT_GLOBAL = Guid.NewGuid();
            // One batch either updates the existing row or inserts a new one, depending on the
            // key.
            dataService.Execute(@"IF EXISTS (SELECT 1 FROM dbo.REG_CERT WHERE ID_REG_CERT_GLOBAL = @ID)
    UPDATE dbo.REG_CERT SET NAME = @NAME, DATE = @DATE, ORGAN = @ORGAN WHERE ID_REG_CERT_GLOBAL = @ID
ELSE
    INSERT INTO dbo.REG_CERT (ID_REG_CERT_GLOBAL, NAME, DATE, ORGAN) VALUES (@ID, @NAME, @DATE, @ORGAN)",
                new List<MetaParameter>
                {
                    SERIES_BL.Param("@ID", regCert.ID_REG_CERT_GLOBAL),
                    SERIES_BL.Param("@NAME", regCert.NAME ?? string.Empty),
                    SERIES_BL.Param("@DATE", regCert.DATE == DateTime.MinValue ? (object)DBNull.Value : regCert.DATE),
                    SERIES_BL.Param("@ORGAN", (object)regCert.ORGAN ?? DBNull.Value)
                });
            return regCert.ID_REG_CERT_GLOBAL;
        }

        /// <summary>Ставит удостоверение партии или строке накладной с глобальным кодом idGlobal.</summary>
        public void Assign(Guid idGlobal, Guid idRegCertGlobal)
        {
            // Both updates run in one call, so the key goes to whichever table has a row with that
            // global id. An id found in neither table changes nothing.
            dataService.Execute(@"UPDATE dbo.LOT SET ID_REG_CERT = @ID_REG_CERT WHERE ID_LOT_GLOBAL = @ID_GLOBAL
UPDATE dbo.INVOICE_ITEM SET ID_REG_CERT = @ID_REG_CERT WHERE ID_INVOICE_ITEM_GLOBAL = @ID_GLOBAL",
                new List<MetaParameter>
                {
                    SERIES_BL.Param("@ID_REG_CERT", idRegCertGlobal == Guid.Empty ? (object)DBNull.Value : idRegCertGlobal),
                    SERIES_BL.Param("@ID_GLOBAL", idGlobal)
                });
        }
    }
}

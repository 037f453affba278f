/*
 * Loads and changes SGTIN rows through DataService_BL.Execute, passing lists of MetaParameter
 * whose values are strings or null. Scanned codes for a document are grouped by GTIN, series and
 * expiry, while plan codes come back as a flat list. Single rows are inserted, updated and bound
 * to an invoice item with inline SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Dynamic;
using System.Data.SqlClient;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.BusinessObjects.PlanFactKiz;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Invoice.Server
{
    public class SGTIN_BL
    {
        /// <summary>
        /// Shared by every method; each one hands its SQL text and parameter list to it.
        /// </summary>
        private readonly DataService_BL _bl;

        public SGTIN_BL()
        {
            _bl = new DataService_BL();
        }

        public SGTIN_BL(string connectionString)
        {
            _bl = new DataService_BL(connectionString);
        }

        public List<SCANNED_GTIN_GROUP> LoadScannedGtinByGroups(Guid idDocument)
        {
            var param = new List<MetaParameter>();            
            // The guid travels as its string form with type Guid, the same convention the other
            // methods here follow.
            param.Add(new MetaParameter{Name = "ID_DOCUMENT", Type = EDbType.Guid, Value = idDocument.ToString()});

            using (var ds = _bl.Execute("exec USP_SCANNED_SGTIN_LIST_LOAD @ID_DOCUMENT = @ID_DOCUMENT", param))
            {                
                var loader = new SqlLoader<SGTIN>(_bl);
                var listsgtin = loader.GetList(ds.Tables[0]);

                // The anonymous key compares all three fields by value, so rows that differ in any
                // one of them form separate groups. For example, four rows where three share GTIN,
                // series and expiry give two groups of 3 and 1 items, ordered by first appearance.
                return listsgtin.GroupBy(item => new { item.GTIN, item.SERIES_NUMBER, item.EXPIRATION_DATE_RAW }).Select(
                    group => new SCANNED_GTIN_GROUP
                    {
                        GTIN = group.Key.GTIN,
                        SERIES_NUMBER = group.Key.SERIES_NUMBER,
                        EXPIRATION_DATE_RAW = group.Key.EXPIRATION_DATE_RAW,
                        Items = group.ToList<SGTIN>()
                    }).ToList<SCANNED_GTIN_GROUP>();
            }
        }

        public List<PLAN_SGTIN> LoadPlanSgtinList(Guid idDocument)
        {
            var param = new List<MetaParameter>();
            param.Add(new MetaParameter { Name = "ID_DOCUMENT", Type = EDbType.Guid, Value = idDocument.ToString() });            

            using (var ds = _bl.Execute("exec USP_PLAN_SGTIN_LIST_LOAD @ID_DOCUMENT = @ID_DOCUMENT", param))
            {
                var loader = new SqlLoader<PLAN_SGTIN>(_bl);
                // Only the first table of the result is read; any further tables are ignored.
                return loader.GetList(ds.Tables[0]);
            }
        }

        public void Insert(SGTIN sgtin)
        {
            // Missing invoice or item guids are sent as null rather than as Guid.Empty, and
            // SCANNED is sent as "1" or "0".
            var param = new List<MetaParameter>()
            {
                new MetaParameter {Name = "ID_INVOICE_GLOBAL", Type = EDbType.Guid, Value = sgtin.ID_INVOICE_GLOBAL.HasValue ? sgtin.ID_INVOICE_GLOBAL.Value.ToString() : null },
                new MetaParameter {Name = "ID_INVOICE_ITEM_GLOBAL", Type = EDbType.Guid, Value = sgtin.ID_INVOICE_ITEM_GLOBAL.HasValue ? sgtin.ID_INVOICE_ITEM_GLOBAL.Value.ToString() : null},
                new MetaParameter {Name = "NUMBER", Type = EDbType.Integer, Value = sgtin.NUMBER.ToString()},
                new MetaParameter {Name = "SGTIN_IDENTIFIER", Type = EDbType.String, Value = sgtin.SGTIN_IDENTIFIER},
                new MetaParameter {Name = "SCANNED", Type = EDbType.Boolean, Value = sgtin.SCANNED ? "1" : "0"}
            };

            // The row key comes from NEWID() on the server, so the new id is not returned to the
            // caller; the empty using block only disposes the returned data set.
            using (var ds = _bl.Execute(@"INSERT INTO 
	                    SGTIN(ID_SGTIN_GLOBAL, ID_INVOICE_GLOBAL, ID_INVOICE_ITEM_GLOBAL, NUMBER, SGTIN_IDENTIFIER, SCANNED) 
                      VALUES(NEWID(), @ID_INVOICE_GLOBAL, @ID_INVOICE_ITEM_GLOBAL, @NUMBER, @SGTIN_IDENTIFIER, @SCANNED)", param))
            {
            }
        }

        public void Update(SGTIN sgtin)
        {
            var param = new List<MetaParameter>()
            {
                new MetaParameter { Name = "ID_SGTIN_GLOBAL", Type = EDbType.Guid, Value = sgtin.ID_SGTIN_GLOBAL.ToString() },
                new MetaParameter { Name = "GTIN", Type = EDbType.String, Value = sgtin.GTIN },
                new MetaParameter { Name = "SERIES_NUMBER", Type = EDbType.String, Value = sgtin.SERIES_NUMBER },
                new MetaParameter { Name = "EXPIRATION_DATE_RAW", Type = EDbType.String, Value = sgtin.EXPIRATION_DATE_RAW },
            };

            // Only GTIN, series and raw expiry change; the row is found by its global id, and when
            // no row matches the table is left unchanged.
            using (var ds = _bl.Execute(@"UPDATE SGTIN SET GTIN = @GTIN, SERIES_NUMBER = @SERIES_NUMBER, EXPIRATION_DATE_RAW = @EXPIRATION_DATE_RAW
                      WHERE ID_SGTIN_GLOBAL = @ID_SGTIN_GLOBAL", param))
            {
            }
        }

        public void BindSgtin(Guid idInvoiceItemGuid, Guid idSgtinGuid)
        {
            var param = new List<MetaParameter>()
            {
                new MetaParameter { Name = "ID_INVOICE_ITEM_GLOBAL", Type = EDbType.Guid, Value = idInvoiceItemGuid.ToString() },
                new MetaParameter { Name = "ID_SGTIN_GLOBAL", Type = EDbType.Guid, Value = idSgtinGuid.ToString() },
            };

            // Sets the invoice item of the row found by idSgtinGuid to idInvoiceItemGuid.
            using (var ds = _bl.Execute(@"UPDATE SGTIN 
                      SET 
                        ID_INVOICE_ITEM_GLOBAL = @ID_INVOICE_ITEM_GLOBAL, 
                        ID_SGTIN_GLOBAL = @ID_SGTIN_GLOBAL
                      WHERE ID_SGTIN_GLOBAL = @ID_SGTIN_GLOBAL", param))
            {
            }
        }
    }
}

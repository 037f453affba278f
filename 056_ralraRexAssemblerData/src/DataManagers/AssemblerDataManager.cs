/*
 * Reads and writes assembly data in SQL Server for the assembler. Each public method opens its own
 * SqlConnection from the connection string given to the constructor, runs one query, statement or
 * stored procedure, and disposes the connection, so no two calls share a transaction. Queries go
 * through Dapper, which maps result columns onto DocumentForAssembly, AssemblyDocumentItem and
 * AssemblyCheckKizLot. The item-saving and clearing methods instead build SqlCommand objects with
 * typed parameters. The only state is the readonly connection string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Dapper;
using ralraRex.Assembler.Data.Models;
using ralraRex.Assembler.Interfaces.DataManagers;
using ralraRex.Assembler.Interfaces.Enums;
using ralraRex.Assembler.Interfaces.Models;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;

namespace ralraRex.Assembler.Data.DataManagers
{
    public class AssemblerDataManager : IAssemblerDataManager
    {
        /// <summary>
        /// Set once at construction; every method builds a fresh connection from it.
        /// </summary>
        private readonly string _connectionString;

        public AssemblerDataManager(string connectionString)
        {
            _connectionString = connectionString;
        }

        #region Get

        public IDocumentForAssembly GetAssembly(Guid assemblyId)
        {
            // The column aliases must match DocumentForAssembly property names for Dapper to fill
            // them; IdAssembler and IdDocumentAsLong are not selected and keep their defaults.
            const string procedure = @"
                    SELECT 
	                    ID_ASSEMBLY as IdAssembly, 
	                    ID_DOCUMENT as IdDocument, 
	                    ID_TABLE as DocumentType, 
	                    STATUS as Status 
                    FROM Assembly
                    WHERE ID_ASSEMBLY=@assemblyId";

            IDocumentForAssembly item;
            using (var db = new SqlConnection(_connectionString))
            {
                db.OpenConnection();
                // Returns null when no row has this id; more than one row makes
                // QuerySingleOrDefault throw.
                item = db.QuerySingleOrDefault<DocumentForAssembly>(procedure, new
                {
                    assemblyId,
                });
            }

            return item;
        }

        public IDocumentForAssembly GetDocument(Guid idDocument, AssemblyDocumentsType type)
        {
            IDocumentForAssembly item;

            using (var db = new SqlConnection(_connectionString))
            {
                db.OpenConnection();
                // The enum is passed as idType, and Dapper sends it as its underlying integer
                // value.
                item = db.QuerySingleOrDefault<DocumentForAssembly>("USP_ASSEMBLY_GET_DOCUMENT", new
                {
                    idDocument,
                    idType = type,
                },
                commandType: CommandType.StoredProcedure
                );
            }

            return item;
        }

        public IEnumerable<IAssemblyDocumentItem> GetDocumentItems(Guid idDocument, AssemblyDocumentsType type)
        {
            IEnumerable<IAssemblyDocumentItem> items;
            using (var db = new SqlConnection(_connectionString))
            {
                db.OpenConnection();
                // Dapper buffers rows by default, so the sequence can still be enumerated after
                // the connection is disposed. AssemblyDocumentItem has only a parameterised
                // constructor, so the procedure's columns must match its parameters.
                items = db.Query<AssemblyDocumentItem>("USP_ASSEMBLY_GET_DOCUMENT_ITEMS", new {
                    idDocument,
                    idType = type,

                },
                commandType: CommandType.StoredProcedure
                );
            }

            return items;
        }
        
        public Guid GetIdEmployee(string barcode)
        {
            Guid id;
            using (var db = new SqlConnection(_connectionString))
            {
                db.OpenConnection();
                // TOP 1 keeps the result to one row even if a barcode repeats among undeleted
                // employees. With no match the result is Guid.Empty, which callers must treat as
                // not found.
                id = db.QuerySingleOrDefault<Guid>("SELECT TOP 1 ID_EMPLOYEE FROM dbo.EMPLOYEE WHERE BARCODE = @barcode AND DATE_DELETED IS NULL", new
                {
                    barcode,
                });
            }

            return id;
        }

        #endregion

        #region Insert, Update, Delete

        #region Assembler

        public bool TryAssemblyDocumentByPriority(Guid idEmployee, out IDocumentForAssembly document)
        {
            bool result;
            using (var db = new SqlConnection(_connectionString))
            {
                db.OpenConnection();
                // The out value is always assigned, even when the method returns false, and is
                // null when the procedure returns no row.
                document = db.QuerySingleOrDefault<DocumentForAssembly>("USP_ASSEMBLY_DOCUMENT_BY_PRIORITY",
                                                                        new
                                                                        {
                                                                            idEmployee,
                                                                        },
                                        commandType: CommandType.StoredProcedure
                                       );
                // A row counts as a document only if either identifier is set: IdDocument empty
                // and IdDocumentAsLong 0 give false even though a row came back.
                result = document != null && (document.IdDocument != Guid.Empty || document.IdDocumentAsLong != 0);
            }

            return result;
        }

        public IDocumentForAssembly AssemblyDocument(Guid idDocument, AssemblyDocumentsType type, Guid idEmployee)
        {
            IDocumentForAssembly document;

            using (var db = new SqlConnection(_connectionString))
            {
                db.OpenConnection();
                // Returns the row the procedure gives back for this document, type and employee,
                // or null when it returns none.
                document = db.QuerySingleOrDefault<DocumentForAssembly>("USP_ASSEMBLY_DOCUMENT",
                                                                        new
                                                                        {
                                                                            idDocument,
                                                                            idType = type,
                                                                            idEmployee,
                                                                        },
                                        commandType: CommandType.StoredProcedure
                                       );
            }

            return document;
        }

        public string GetReportName(int idMetaReport)
        {
            string name;

            using (var db = new SqlConnection(_connectionString))
            {
                db.OpenConnection();
                // Looks up by the integer id_meta_report; returns null when nothing matches.
                name = db.QuerySingleOrDefault<string>("SELECT TOP 1 type_name FROM dbo.meta_report WHERE id_meta_report = @id", new
                {
                    id = idMetaReport,
                });
            }

            return name;
        }

        public string GetReportName(string idMetaReport)
        {
            string name;

            using (var db = new SqlConnection(_connectionString))
            {
                db.OpenConnection();
                // Same lookup as the integer overload, but matched against id_meta_report_global,
                // so the string must hold the global id.
                name = db.QuerySingleOrDefault<string>("SELECT TOP 1 type_name FROM dbo.meta_report WHERE id_meta_report_global = @id", new
                {
                    id = idMetaReport,
                });
            }

            return name;
        }

        public void ControlDocument(Guid idDocument, Guid idEmployee)
        {
            using (var db = new SqlConnection(_connectionString))
            {
                db.OpenConnection();
                // Runs the control procedure for the document and employee; no result is read
                // back.
                db.Execute("USP_ASSEMBLY_CONTROL_DOCUMENT", new
                {
                    idDocument,
                    idEmployee,
                },
                commandType: CommandType.StoredProcedure
                );
            }
        }

        #endregion

        #region InventoryDefect

        public void Cancel(Guid idDocument)
        {
            using (var db = new SqlConnection(_connectionString))
            {
                db.OpenConnection();
                // Matches on ID_DOCUMENT, so every assembly row of the document gets the Canseled
                // status, and nothing changes when the document has no row.
                db.Execute("UPDATE dbo.ASSEMBLY SET STATUS = @cancelledStatus WHERE ID_DOCUMENT = @id", new
                {
                    id          = idDocument,
                    cancelledStatus = AssemblyStatus.Canseled,
                });
            }
        }

        #endregion

        #region MassProcessing

        public IEnumerable<IAssemblyCheckKizLot> CheckKizLot(Guid idDocument, string barcode, int idTable)
        {
            IEnumerable<IAssemblyCheckKizLot> result;
            using (var db = new SqlConnection(_connectionString))
            {
                db.OpenConnection();

                // Each row becomes an AssemblyCheckKizLot through its constructor, so the
                // procedure's columns must line up with its parameters.
                result = db.Query<AssemblyCheckKizLot>("USP_ASSEMBLY_CHECK_KIZ_LOT", new
                {
                    idDocument,
                    barcode,
                    idTable
                },
                commandType: CommandType.StoredProcedure
                );

                return result;
            } // using
        }

        #endregion

        #region Table Changes Save

        public Guid NewDocumentItem(Guid document, Guid documentItem, Guid newLotFrom, AssemblyDocumentsType typeDocument)
        {
            // Dispatches by document type to the procedure for that table; only the two handled
            // types are accepted, and any other value throws.
            switch (typeDocument)
            {
                //Внутри фирм
                case AssemblyDocumentsType.InternalFirmsDocument:
                    return NewDocumentItem(document, documentItem, newLotFrom);

                //Интернет заказы
                case AssemblyDocumentsType.EshopOrder:
                    return NewEshopOrderItem(document, documentItem, newLotFrom);

                default:
                    throw new ArgumentOutOfRangeException("typeDocument");
            }
        }

        /// <summary>
        /// Внутри фирм.
        /// </summary>
        /// <param name="document">Документ</param>
        /// <param name="documentItem">Невалидная позиция документа</param>
        /// <param name="newLotFrom">Партия заменитель</param>
        /// <returns>Идентификатор новой позиции документа</returns>
        private Guid NewDocumentItem(Guid document, Guid documentItem, Guid newLotFrom)
        {
            Guid idNewDocumentItem;
            using (var sqlConnectionName = new SqlConnection(_connectionString))
            {
                using (var comm = new SqlCommand("USP_ASSEMBLY_NEW_DOCUMENT_ITEM", sqlConnectionName))
                {
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.Parameters.Add("@ID_DOCUMENT", SqlDbType.UniqueIdentifier).Value = document;
                    comm.Parameters.Add("@ID_DOCUMENT_ITEM_OLD", SqlDbType.UniqueIdentifier).Value = documentItem;
                    comm.Parameters.Add("@ID_LOT_GLOBAL_NEW", SqlDbType.UniqueIdentifier).Value = newLotFrom;
                    // The procedure writes the new item's id into this output parameter, which is
                    // read after ExecuteNonQuery.
                    var outParam = new SqlParameter("@ID_DOCUMENT_ITEM_NEW", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.Output };
                    comm.Parameters.Add(outParam);

                    sqlConnectionName.Open();
                    comm.ExecuteNonQuery();
                    // A NULL output becomes Guid.Empty; any other value goes through
                    // Utils.GetGuid.
                    idNewDocumentItem = outParam.Value != DBNull.Value
                                            ? Utils.GetGuid(outParam.Value)
                                            : Guid.Empty;
                }
            }
            return idNewDocumentItem;
        }

        /// <summary>
        /// Интернет заказы.
        /// </summary>
        /// <param name="document">Документ</param>
        /// <param name="documentItem">Невалидная позиция документа</param>
        /// <param name="newLotFrom">Партия заменитель</param>
        /// <returns>Идентификатор новой позиции документа</returns>
        private Guid NewEshopOrderItem(Guid document, Guid documentItem, Guid newLotFrom)
        {
            using (var sqlConnectionName = new SqlConnection(_connectionString))
            {
                using (var comm = new SqlCommand("USP_ASSEMBLY_NEW_ESHOP_ORDER_ITEM", sqlConnectionName))
                {
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.Parameters.Add("@ID_DOCUMENT", SqlDbType.UniqueIdentifier).Value = document;
                    comm.Parameters.Add("@ID_DOCUMENT_ITEM_OLD", SqlDbType.UniqueIdentifier).Value =
                        documentItem;
                    comm.Parameters.Add("@ID_LOT_GLOBAL_NEW", SqlDbType.UniqueIdentifier).Value =
                        newLotFrom;

                    sqlConnectionName.Open();
                    comm.ExecuteNonQuery();
                    // This procedure gets no output parameter, so the method returns Guid.Empty
                    // whatever the procedure does. Callers of NewDocumentItem therefore always get
                    // Guid.Empty for EshopOrder.
                    return Guid.Empty;
                }
            }
        }

        public void NewKiz2DocumentItem(Guid documentItem, Guid idKizGlobal, Guid idLotGlobal, int idTable)
        {
            using (var sqlConnectionName = new SqlConnection(_connectionString))
            {
                // Links a KIZ to a document item together with its lot and the table id; nothing
                // is returned.
                using (var comm = new SqlCommand("USP_ZASSEMBLY_NEW_KIZ_2_DOCUMENT_ITEM", sqlConnectionName))
                {
                    comm.CommandType = CommandType.StoredProcedure;
                    comm.Parameters.Add("@ID_DOCUMENT_ITEM", SqlDbType.UniqueIdentifier).Value = documentItem;
                    comm.Parameters.Add("@ID_KIZ_GLOBAL", SqlDbType.UniqueIdentifier).Value = idKizGlobal;
                    comm.Parameters.Add("@ID_LOT_GLOBAL", SqlDbType.UniqueIdentifier).Value = idLotGlobal;
                    comm.Parameters.Add("@ID_TABLE", SqlDbType.Int).Value = idTable;
                    sqlConnectionName.Open();
                    comm.ExecuteNonQuery();
                }
            }
        }
        #endregion

        #region Cache save/clear

        public void ClearKiz2EshopOrderItems(Guid eshopOrderId)
        {
            using (var conn = new SqlConnection(_connectionString))
            {
                // Removes every KIZ link of the order in one statement; when there are no rows to
                // delete, this is not an error.
                using (var comm = new SqlCommand("DELETE FROM KIZ_2_ESHOP_ORDER_ITEM WHERE ID_ESHOP_ORDER_GLOBAL = @ID_ESHOP_ORDER", conn))
                {
                    comm.Parameters.Add("@ID_ESHOP_ORDER", SqlDbType.UniqueIdentifier).Value = eshopOrderId;
                    conn.Open();
                    comm.ExecuteNonQuery();
                }
            }
        }

        #endregion // Save/Clear Kiz Cache

        #region Movings, InterfirmMovings

        public void ClearKiz2DocumentItems(Guid interfirmMovingItemId)
        {
            using (var conn = new SqlConnection(_connectionString))
            {
                // Deletes by ID_DOCUMENT_ITEM_ADD, so all KIZ links attached to the given item are
                // removed.
                using (var comm = new SqlCommand("DELETE FROM KIZ_2_DOCUMENT_ITEM WHERE ID_DOCUMENT_ITEM_ADD = @ID_INTERFIRM_MOVING_ITEM_GLOBAL", conn))
                {
                    comm.Parameters.Add("@ID_INTERFIRM_MOVING_ITEM_GLOBAL", SqlDbType.UniqueIdentifier).Value = interfirmMovingItemId;
                    conn.Open();
                    comm.ExecuteNonQuery();
                }
            }
        }

        #endregion // Movings, InterfirmMovings

        #endregion
    }
}

/*
 * Loads an ISG revaluation request with its items, and asks the database whether a request has
 * been processed, each through one stored procedure call. Load hands the reader to the nested
 * loader, which takes the header from the first result set and the item rows from the second.
 */
using System;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Data;
using System.Data.SqlClient;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Server
{
    /// <summary>
    /// Класс бизнес-логики заявки на переоценку
    /// </summary>
    public class RevaluationIsgRequestBl
    {
        /// <summary>
        /// Получение заявки на переоценку
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public RevaluationIsgRequest Load(int id)
        {
            return CustomDataService
                .ExecStoredProc(
                    "USP_REVALUATION_ISG_REQUEST_LOAD", new[] {
                        CustomDataService.CreateNullableSqlParameter("@id", SqlDbType.Int, id)
                    })
                .AsCustomDataServiceReader<RevaluationIsgRequestLoader>()
                .Single;
        }

        /// <summary>
        /// Passes the request id and the global revaluation act id to the procedure and converts
        /// its single scalar result with GetBool.
        /// </summary>
        public bool RevaluationIsgRequestIsProc(int idRequest, Guid idActRevaluationGlobal)
        {
            var obj = CustomDataService
                .ExecStoredProc("USP_REVALUATION_ISG_REQUEST_IS_PROC", new[] { 
                    CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.Int, idRequest), 
                    CustomDataService.CreateNullableSqlParameter("@ID_ACT_REVALUATION2_GLOBAL", SqlDbType.UniqueIdentifier, idActRevaluationGlobal), 
                })
                .AsScalar();

            return obj.GetBool();
        }

        class RevaluationIsgRequestLoader : GenericCollectionDataLoader<RevaluationIsgRequest>
        {
            /// <summary>
            /// Считываниие коллекции
            /// </summary>
            /// <typeparam name="T"></typeparam>
            /// <param name="e"></param>
            /// <returns></returns>
            private System.Collections.Generic.List<T> ReadCollection<T>(SqlDataReaderEventArgs e) where T : new()
            {
                var loader = new GenericCollectionDataLoader<T>();
                // A fresh GenericCollectionDataLoader reads the rows of the reader's current
                // result set, with this loader passed as the sender.
                loader.Read(this, e);

                return loader.Collection;
            }

            protected override void InternalRead(SqlDataReader reader)
            {
                // Читаем документ
                while (reader.Read())
                {
                    var item = Create();
                    Collection.Add(item);

                    // Only the first row of the first result set becomes an object; break leaves
                    // any further rows unread.
                    break;
                }

                // Without a second result set, the request is returned with no items.
                if (!reader.NextResult())
                {
                    return;
                }

                if (Single == null)
                {
                    return;
                }

                // The args wrap the same reader, so the nested loader continues on the result set
                // just advanced to.
                var e = new SqlDataReaderEventArgs(reader);

                Single.AddItems(ReadCollection<RevaluationIsgRequestItem>(e));
            }
        }
    }
}

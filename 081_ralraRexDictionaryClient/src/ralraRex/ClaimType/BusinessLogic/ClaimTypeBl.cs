/*
 * Server-side data access for claim types. Each public method opens its own SQL connection, runs
 * one stored procedure or scalar query, and disposes both connection and command before returning.
 * Reads go through PL_CLAIM_TYPE and map rows with SqlLoaderEx. Writes send either the object's
 * XML or its Guid global id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.ClaimType.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.ClaimType.BusinessLogic
{
    public class ClaimTypeBl : MultiServerBL, IDictionaryBL
    {
        /// <summary>
        /// Сохранение типа претензии
        /// </summary>
        /// <param name="claimType">Сохраняемый тип</param>
        public void Save(CLAIM_TYPE claimType)
        {
            using (var conn = new SqlConnection(ServerConnectionString))
            {
                conn.Open();

                using (var command = new SqlCommand("USP_CLAIM_TYPE_SAVE", conn) {CommandType = CommandType.StoredProcedure})
                {
                    // The whole object travels as one XML string built by CLAIM_TYPE.ToXml, so the
                    // procedure receives every field through a single parameter.
                    command.Parameters.AddWithValue("XML_DATA", claimType.ToXml());

                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Получение типа претензий по его глобальному идентификатору
        /// </summary>
        /// <param name="claimTypeId">Глобальный идентификатор типа претензии</param>
        public CLAIM_TYPE GetClaimType(Guid claimTypeId)
        {
            using (var conn = new SqlConnection(ServerConnectionString))
            {
                conn.Open();

                using (SqlCommand command = new SqlCommand("PL_CLAIM_TYPE", conn) {CommandType = CommandType.StoredProcedure})
                {
                    command.Parameters.AddWithValue("ID_CLAIM_TYPE_GLOBAL", claimTypeId);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        DataTable table = new DataTable();
                        // Loading the reader into a DataTable consumes it fully before SqlLoaderEx
                        // maps the rows. FirstOrDefault yields null when no claim type has this
                        // id, so callers must check the result.
                        table.Load(reader);

                        return new SqlLoaderEx<CLAIM_TYPE>().GetList(table).FirstOrDefault();
                    }
                }
            }
        }

        /// <summary>
        /// Удаление типа претензий
        /// </summary>
        /// <param name="claimTypeId">Глобальный идентификатор типа претензии</param>
        public void Delete(Guid claimTypeId)
        {
            using (var conn = new SqlConnection(ServerConnectionString))
            {
                conn.Open();

                using (var command = new SqlCommand("USP_CLAIM_TYPE_DELETE", conn) {CommandType = CommandType.StoredProcedure})
                {
                    command.Parameters.AddWithValue("ID_CLAIM_TYPE_GLOBAL", claimTypeId);

                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Восстановление типа претензий
        /// </summary>
        /// <param name="claimTypeId">Глобальный идентификатор типа претензии</param>
        public void Revive(Guid claimTypeId)
        {
            using (var conn = new SqlConnection(ServerConnectionString))
            {
                conn.Open();

                using (var command = new SqlCommand("USP_CLAIM_TYPE_REVIVE", conn) {CommandType = CommandType.StoredProcedure})
                {
                    command.Parameters.AddWithValue("ID_CLAIM_TYPE_GLOBAL", claimTypeId);

                    // Counterpart of Delete: it takes the same Guid parameter but calls a separate
                    // procedure.
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Получение нового номера типа претензии
        /// </summary>
        public long GetNewClaimTypeNumber()
        {
            using (var conn = new SqlConnection(ServerConnectionString))
            {
                conn.Open();

                using (var command = new SqlCommand("SELECT DBO.FN_CLAIM_TYPE_GET_NEW_NUM()", conn))
                {
                    // The unboxing cast needs the function to return a bigint; a NULL result or
                    // another numeric type would throw InvalidCastException here.
                    return (long)command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Получение списка типов претензий
        /// </summary>
        public List<CLAIM_TYPE> GetClaimTypeList()
        {
            using (var conn = new SqlConnection(ServerConnectionString))
            {
                conn.Open();

                // Calls the same procedure as GetClaimType but without the ID_CLAIM_TYPE_GLOBAL
                // parameter, and returns every mapped row as a list.
                using (SqlCommand command = new SqlCommand("PL_CLAIM_TYPE", conn) {CommandType = CommandType.StoredProcedure})
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        DataTable table = new DataTable();
                        table.Load(reader);

                        return new SqlLoaderEx<CLAIM_TYPE>().GetList(table);
                    }
                }
            }
        }

        #region IDictionaryBL Members

        /// <summary>
        /// These three members take long ids, while the class's own methods use Guid keys. Each one
        /// throws NotSupportedException.
        /// </summary>
        void IDictionaryBL.Delete(long itemId, bool deleting)
        {
            throw new NotSupportedException();
        }

        ArrayList IDictionaryBL.List(string filter)
        {
            throw new NotSupportedException();
        }

        DomainObject IDictionaryBL.Load(long itemId)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}

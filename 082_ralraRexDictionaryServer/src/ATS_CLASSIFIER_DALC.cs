/*
 * Data access for ATS classifier groups, built on DALCBase. Load, Insert and Update use the
 * inherited object mapping. Insert and Update translate the duplicate-row SQL error into a plain
 * message about a non-unique group code. The import, import check and soft-delete/restore calls
 * each get a stored-procedure command from DbProvider, open its connection, add parameters and
 * close the connection in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.CommonEx;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Классификатор АТС. Ассесс
    /// Базовая версия
    /// </summary>
    internal class ATS_CLASSIFIER_DALC : DALCBase
    {
        /// <summary>
        /// Insert and Update both compare a caught SqlException's Number against this value to
        /// detect a duplicate group code.
        /// </summary>
        private int INSERT_DUPLICATE_ROW_ERROR = 2627;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ATS_CLASSIFIER_DALC()
            : base(typeof(ATS_CLASSIFIER), "ATS_CLASSIFIER", "ATS_CLASSIFIER")
        {
            mapper = new GoodMapper();
        }

        public ATS_CLASSIFIER Load(long idClassifierGroup)
        {
            // The lookup filters by ID_ATS_CLASSIFIER. The result is cast, so the mapping must
            // produce an ATS_CLASSIFIER.
            return (ATS_CLASSIFIER) GetObject(new ParamSet("ID_ATS_CLASSIFIER", idClassifierGroup), true);
        }

        /// <summary>
        /// Импорт классификатора
        /// </summary>
        /// <param name="classifier">XML-документ с классификатором</param>
        public void ImportClassifier(XmlDocument classifier)
        {
            // The command arrives with its connection attached. Opening it here and closing it in
            // finally releases the connection even when the procedure throws.
            SqlCommand cmd = (SqlCommand)DbProvider.GetCommand("PL_ATS_CLASSIFIER_IMPORT");
            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                // The whole document is sent as a single NText string.
                DalcUtils.AddParameterIn(cmd, "@classifier", SqlDbType.NText, classifier.InnerXml);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DbProvider.CloseConnection(cmd.Connection);
            }
        }

        /// <summary>
        /// Проверка наличия групп
        /// </summary>
        /// <param name="classifier">XML-документ с классификатором</param>
        public bool CheckImportingGroupsExist(XmlDocument classifier)
        {
            SqlCommand cmd = (SqlCommand)DbProvider.GetCommand("PL_ATS_CLASSIFIER_IMPORT_CHECK");
            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                DalcUtils.AddParameterIn(cmd, "@classifier", SqlDbType.NText, classifier.InnerXml);
                // The parameter is created with false and then switched to Output, so its value is
                // only read back after execution.
                DalcUtils.AddParameterIn(cmd, "@exists", SqlDbType.Bit, false);
                cmd.Parameters["@exists"].Direction = ParameterDirection.Output;
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
                return (bool)cmd.Parameters["@exists"].Value;
            }
            finally
            {
                DbProvider.CloseConnection(cmd.Connection);
            }
        }

        #region Работа с данными

        public override DomainObject Insert(DomainObject obj)
        {
            try
            {
                return base.Insert(obj);
            }
            catch(SqlException e)
            {
                // Only the duplicate-row error is translated. Any other SQL error is rethrown
                // unchanged with its original stack.
                if(e.Number == INSERT_DUPLICATE_ROW_ERROR)
                {
                    // The helper always throws, so the method leaves through that exception and
                    // never reaches the return below.
                    ThrowDuplicateCodeException();
                }
                else
                {
                    throw;
                }
            }
            return null;
        }

        public override void Update(DomainObject obj)
        {
            try
            {
                base.Update(obj);
            }
            catch(SqlException e)
            {
                // Update uses the same translation, so changing a code to one already in use gives
                // the same message as inserting it.
                if(e.Number == INSERT_DUPLICATE_ROW_ERROR)
                {
                    ThrowDuplicateCodeException();
                }
                else
                {
                    throw;
                }
            }
        }

        public void RestoreGroup(long idClassifierGroup)
        {
            DeleteMarkRestoreInternal(idClassifierGroup, false);
        }

        public void DeleteMarkGroup(long idClassifierGroup)
        {
            DeleteMarkRestoreInternal(idClassifierGroup, true);
        }

        private void DeleteMarkRestoreInternal(long idClassifierGroup, bool isDeleting)
        {
            SqlCommand cmd = (SqlCommand)DbProvider.GetCommand("PL_ATS_CLASSIFIER_DELETE_MARK");
            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                DalcUtils.AddParameterIn(cmd, "@id_ats_classifier", SqlDbType.BigInt, idClassifierGroup);
                DalcUtils.AddParameterIn(cmd, "@is_deleting", SqlDbType.Bit, isDeleting);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DbProvider.CloseConnection(cmd.Connection);
            }
        }

        /// <summary>
        /// Выбрасывает исключение, поясняющее наличие дублирующегося кода
        /// </summary>
        private void ThrowDuplicateCodeException()
        {
            // This is a plain Exception with a message only; the SqlException that triggered it is
            // not attached.
            throw new Exception("Код группы не уникальный");
        }

        #endregion
    }
}

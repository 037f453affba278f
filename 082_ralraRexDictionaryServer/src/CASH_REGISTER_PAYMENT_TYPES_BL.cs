/*
 * Caches and saves the payment types of one cash register driver, keyed by driver name. List loads
 * the rows for a driver and keeps them in _list. Callers edit those objects in place, and Save
 * then writes every cached row back. The loader always returns one row for each external code from
 * 3 to 15, even when the table has none. So Save must either insert, update or delete each row
 * depending on its NAME.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Контроллер для таблицы CASH_REGISTER_PAYMENT_TYPES
    /// </summary>
    public class CASH_REGISTER_PAYMENT_TYPES_BL
    {
        /// <summary>
        /// Starts as an empty list rather than null, so on the first call List reloads only because
        /// the driver name differs.
        /// </summary>
        List<CASH_REGISTER_PAYMENT_TYPES> _list = new List<CASH_REGISTER_PAYMENT_TYPES>();
        /// <summary>
        /// Starts empty, so a first call with any non-empty driver name triggers a load.
        /// </summary>
        string _kkmDriverName = string.Empty;

        public List<CASH_REGISTER_PAYMENT_TYPES> List(string kkmDriverName)
        {
            // Reloads only when the driver changes. Example: List("A") loads, a second List("A")
            // returns the same cached objects, and List("B") replaces them. If _kkmDriverName is
            // null the condition is false and the cached list is returned unchanged.
            if (_kkmDriverName != null && (!_kkmDriverName.Equals(kkmDriverName) || _list == null))
            {
                _kkmDriverName = kkmDriverName;
                // Replacing _list means that edits made to objects from the previous driver are no
                // longer reachable by Save.
                _list = LoadList(_kkmDriverName);   
            }
            return _list;
        }

        /// <summary>
        /// Сущность чеков кассового ккм драйвера
        /// </summary>
        /// <param name="id">id записи</param>
        /// <returns></returns>
        public CASH_REGISTER_PAYMENT_TYPES Load(Guid id)
        {
            SqlParameter prm_id = new SqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier) { Value = id };
            string sql =
@"	
select 
	ID, EXTERNAL_ID, NAME, DRIVER_NAME from CASH_REGISTER_PAYMENT_TYPES where ID = @ID";
            // Single is taken from the loader, so how zero or several matches are handled depends
            // on that loader.
            return CustomDataService.ExecText(sql, prm_id).AsCustomDataServiceReader<GenericCollectionDataLoader<CASH_REGISTER_PAYMENT_TYPES>>().Single;
        }

        /// <summary>
        /// Returns exactly one row per code in the inline DefaultValues set, which holds 13 rows,
        /// by right-joining the stored rows onto it. A code with no stored row gets a fresh NEWID()
        /// ID, an empty NAME and the requested driver name. The ORDER BY casts to INT so that, for
        /// example, '10' sorts after '9' instead of after '1'.
        /// </summary>
        private List<CASH_REGISTER_PAYMENT_TYPES> LoadList(string kkmDriverName)
        {
            SqlParameter prm_driver = new SqlParameter("@DRIVER_NAME", System.Data.SqlDbType.NVarChar) { Value = kkmDriverName };
            string sql =
@"
select 
	[ID] = ISNULL(PT.ID, NEWID()),
	[EXTERNAL_ID] = ISNULL(PT.EXTERNAL_ID, DefaultValues.EXTERNAL_ID),
	[NAME] = ISNULL(PT.NAME, DefaultValues.NAME),
	[DRIVER_NAME] = ISNULL(PT.DRIVER_NAME, DefaultValues.DRIVER_NAME)
from 
	(SELECT * FROM CASH_REGISTER_PAYMENT_TYPES WHERE DRIVER_NAME = @DRIVER_NAME)PT
RIGHT JOIN 
(
	SELECT [EXTERNAL_ID] = '3', [NAME] = '', [DRIVER_NAME] = @DRIVER_NAME
	UNION ALL
	SELECT [EXTERNAL_ID] = '4', [NAME] = '', [DRIVER_NAME] = @DRIVER_NAME
	UNION ALL
	SELECT [EXTERNAL_ID] = '5', [NAME] = '', [DRIVER_NAME] = @DRIVER_NAME
	UNION ALL
	SELECT [EXTERNAL_ID] = '6', [NAME] = '', [DRIVER_NAME] = @DRIVER_NAME
	UNION ALL
	SELECT [EXTERNAL_ID] = '7', [NAME] = '', [DRIVER_NAME] = @DRIVER_NAME
	UNION ALL
	SELECT [EXTERNAL_ID] = '8', [NAME] = '', [DRIVER_NAME] = @DRIVER_NAME
	UNION ALL
	SELECT [EXTERNAL_ID] = '9', [NAME] = '', [DRIVER_NAME] = @DRIVER_NAME
	UNION ALL
	SELECT [EXTERNAL_ID] = '10', [NAME] = '', [DRIVER_NAME] = @DRIVER_NAME
	UNION ALL
	SELECT [EXTERNAL_ID] = '11', [NAME] = '', [DRIVER_NAME] = @DRIVER_NAME
	UNION ALL
	SELECT [EXTERNAL_ID] = '12', [NAME] = '', [DRIVER_NAME] = @DRIVER_NAME
	UNION ALL
	SELECT [EXTERNAL_ID] = '13', [NAME] = '', [DRIVER_NAME] = @DRIVER_NAME
	UNION ALL
	SELECT [EXTERNAL_ID] = '14', [NAME] = '', [DRIVER_NAME] = @DRIVER_NAME
	UNION ALL
	SELECT [EXTERNAL_ID] = '15', [NAME] = '', [DRIVER_NAME] = @DRIVER_NAME
) DefaultValues ON
	DefaultValues.EXTERNAL_ID = PT.EXTERNAL_ID
ORDER BY
	 CAST(ISNULL(PT.EXTERNAL_ID, DefaultValues.EXTERNAL_ID) AS INT)
";
            return CustomDataService.ExecText(sql, prm_driver).AsCustomDataServiceReader<GenericCollectionDataLoader<CASH_REGISTER_PAYMENT_TYPES>>().Collection;
        }

        /// <summary>
        /// Сохраняет данные
        /// </summary>
        public void Save()
        {
            // Saves whatever List last cached, so List must have been called first for the
            // intended driver.
            _list.ForEach(Save);
        }

        /// <summary>
        /// Сохраняет единицу данных
        /// </summary>
        /// <param name="cashRegisterPaymentType">единица данных</param>
        private void Save(CASH_REGISTER_PAYMENT_TYPES cashRegisterPaymentType)
        {
            string sql;
            // An empty NAME means the entry should not exist. A placeholder row from LoadList has
            // a fresh ID that matches no stored row, so its DELETE removes nothing.
            if (string.IsNullOrEmpty(cashRegisterPaymentType.NAME))
            {
                sql = "DELETE FROM CASH_REGISTER_PAYMENT_TYPES WHERE ID = @ID";
                CustomDataService.ExecText(sql,
                    CustomDataService.CreateSqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, cashRegisterPaymentType.ID)).AsScalar();
            }
            else
            {
                // The UPDATE changes an existing row with this ID and driver. The INSERT adds the
                // row only when no stored row equals it on all four columns. After a successful
                // update the row matches exactly, so nothing is inserted. A new row from LoadList
                // has an unknown ID, so the UPDATE misses it and the INSERT adds it.
                sql = @"
UPDATE 
	CASH_REGISTER_PAYMENT_TYPES
SET
	EXTERNAL_ID = @EXTERNAL_ID,
	NAME = @NAME
WHERE
	ID = @ID AND
	DRIVER_NAME = @DRIVER_NAME

INSERT INTO CASH_REGISTER_PAYMENT_TYPES
(ID, EXTERNAL_ID, NAME, DRIVER_NAME)
SELECT
	NewRow.ID,
	NewRow.EXTERNAL_ID,
	NewRow.NAME,
	NewRow.DRIVER_NAME
FROM
	CASH_REGISTER_PAYMENT_TYPES TableName
RIGHT JOIN
	(
	SELECT
		ID = @ID,
		EXTERNAL_ID = @EXTERNAL_ID,
		NAME = @NAME,
		DRIVER_NAME = @DRIVER_NAME
	)NewRow ON
		NewRow.DRIVER_NAME = TableName.DRIVER_NAME AND
		NewRow.EXTERNAL_ID = TableName.EXTERNAL_ID AND
		NewRow.ID = TableName.ID AND
		NewRow.NAME = TableName.NAME
WHERE 
	TableName.ID IS NULL
";
                CustomDataService.ExecText(sql,
                    CustomDataService.CreateSqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, cashRegisterPaymentType.ID),
                    CustomDataService.CreateSqlParameter("@EXTERNAL_ID", System.Data.SqlDbType.NVarChar, cashRegisterPaymentType.EXTERNAL_ID),
                    CustomDataService.CreateSqlParameter("@NAME", System.Data.SqlDbType.NVarChar, cashRegisterPaymentType.NAME),
                    CustomDataService.CreateSqlParameter("@DRIVER_NAME", System.Data.SqlDbType.NVarChar, cashRegisterPaymentType.DRIVER_NAME)).AsScalar();
            }
        }

    }

}

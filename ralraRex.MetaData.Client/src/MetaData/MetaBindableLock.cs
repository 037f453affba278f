/*
 * Keeps one row per lock type and object in META_BINDABLE_LOCK and creates the table on first use.
 * Lock inserts the row if there is none, then reads it back. A row held by the current user on
 * this computer counts as taken by the caller; any other raises LockException. Unlock deletes the
 * row whoever owns it, so each successful Lock is paired with Unlock. Object identifiers are
 * always stored as text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Блокировка объекта на время изменения: запись в таблице блокировок базы (вид, объект, кто и
    /// где). Чужая блокировка - LockException; снять можно и чужую (Unlock).
    /// </summary>
    public class MetaBindableLock
    {
        /// <summary>
        /// Put in front of every statement, so the table exists before any lock is read or written.
        /// </summary>
        private const string CreateTable = @"IF OBJECT_ID('META_BINDABLE_LOCK') IS NULL
CREATE TABLE META_BINDABLE_LOCK (
    LOCK_TYPE VARCHAR(64) NOT NULL,
    ID_OBJECT VARCHAR(64) NOT NULL,
    ID_USER UNIQUEIDENTIFIER NULL,
    USER_NAME NVARCHAR(255) NULL,
    HOST_NAME NVARCHAR(255) NULL,
    DATE_LOCK DATETIME NOT NULL,
    CONSTRAINT PK_META_BINDABLE_LOCK PRIMARY KEY (LOCK_TYPE, ID_OBJECT))
";

        private readonly string lockType;
        private readonly string objectId;
        private readonly IDataService dataService;

        public MetaBindableLock(string lockType, Guid objectId)
            : this(lockType, objectId.ToString())
        {
        }

        public MetaBindableLock(string lockType, long objectId)
            : this(lockType, objectId.ToString())
        {
        }

        /// <summary>
        /// Uses a DataService_BL with its default connection.
        /// </summary>
        public MetaBindableLock(string lockType, string objectId)
            : this(lockType, objectId, new DataService_BL())
        {
        }

        /// <summary>Блокировка объекта objectId в базе источника данных dataService.</summary>
        public MetaBindableLock(IDataService dataService, string lockType, Guid objectId)
            : this(lockType, objectId.ToString(), dataService)
        {
        }

        public MetaBindableLock(string lockType, string objectId, IDataService dataService)
        {
            this.lockType = lockType;
            this.objectId = objectId;
            this.dataService = dataService;
        }

        /// <summary>
        /// Берёт блокировку (своя блокировка этого же компьютера берётся повторно). Занята другим -
        /// LockException с тем, кто её держит.
        /// </summary>
        public void Lock()
        {
            // A logged-in user is stored with GUID and name; otherwise the Windows user name is
            // stored and the user id is left NULL.
            string userName = SecurityContextEx.IsLogin() ? SecurityContextEx.USER_NAME : Environment.UserName;
            object userId = SecurityContextEx.IsLogin() ? (object)SecurityContextEx.USER_GUID : DBNull.Value;
            List<MetaParameter> parameters = Parameters();
            parameters.Add(Param("@ID_USER", userId));
            parameters.Add(Param("@USER_NAME", userName));
            parameters.Add(Param("@HOST_NAME", Environment.MachineName));
            DataSet ds = dataService.Execute(CreateTable + @"
IF NOT EXISTS (SELECT 1 FROM META_BINDABLE_LOCK WHERE LOCK_TYPE = @LOCK_TYPE AND ID_OBJECT = @ID_OBJECT)
    INSERT INTO META_BINDABLE_LOCK (LOCK_TYPE, ID_OBJECT, ID_USER, USER_NAME, HOST_NAME, DATE_LOCK)
    VALUES (@LOCK_TYPE, @ID_OBJECT, @ID_USER, @USER_NAME, @HOST_NAME, GETDATE())
SELECT ID_USER, USER_NAME, HOST_NAME, DATE_LOCK FROM META_BINDABLE_LOCK WHERE LOCK_TYPE = @LOCK_TYPE AND ID_OBJECT = @ID_OBJECT", parameters);
            // The SELECT is the last statement, so its rows are in the last table.
            DataTable table = ds.Tables[ds.Tables.Count - 1];
            // If no row comes back, the call returns without error.
            if (table.Rows.Count == 0)
                return;
            DataRow row = table.Rows[0];
            // Ownership check: the host must match, ignoring case, and then the user GUID must
            // match when logged in, or the user name when not. The same user on another computer
            // therefore gets LockException.
            bool mine = string.Equals(row.GetString("HOST_NAME"), Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                && (userId == DBNull.Value ? string.Equals(row.GetString("USER_NAME"), userName, StringComparison.OrdinalIgnoreCase) : row.GetGuid("ID_USER") == (Guid)userId);
            if (!mine)
                throw new LockException(lockType, objectId, row.GetString("USER_NAME"), row.GetString("HOST_NAME"), row.GetDate("DATE_LOCK"));
        }

        /// <summary>Снимает блокировку, кто бы её ни держал.</summary>
        public void Unlock()
        {
            // Deletes by type and object only, so it also removes a lock held by someone else.
            dataService.Execute(CreateTable + "DELETE FROM META_BINDABLE_LOCK WHERE LOCK_TYPE = @LOCK_TYPE AND ID_OBJECT = @ID_OBJECT", Parameters());
        }

        private List<MetaParameter> Parameters()
        {
            List<MetaParameter> parameters = new List<MetaParameter>();
            parameters.Add(Param("@LOCK_TYPE", lockType));
            parameters.Add(Param("@ID_OBJECT", objectId));
            return parameters;
        }

        private static MetaParameter Param(string name, object value)
        {
            return new MetaParameter { Name = name, Type = EDbType.Object, Value2 = value };
        }
    }
}

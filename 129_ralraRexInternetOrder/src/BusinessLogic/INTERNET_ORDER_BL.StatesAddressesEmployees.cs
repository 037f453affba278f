// Written for the build: members of INTERNET_ORDER_BL that the order-state actions (done, return,
// restore, reserve clearing, list refresh) and the address/employee actions of the contractor card
// call, the cash register's wait/sent actions call, and the first commit lacks. Values go to the database as parameters.
using System;
using System.Data;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.InternetOrder.BusinessLogic
{
    public partial class INTERNET_ORDER_BL
    {
        /// <summary>Заказ выполнен.</summary>
        public void SetDocState_DONE(Guid idInternetOrderGlobal, string reason)
        {
            SetDocState(idInternetOrderGlobal, EDocState.DONE, reason);
        }

        /// <summary>Возврат заказа.</summary>
        public void SetDocState_RETURN(Guid idInternetOrderGlobal, string reason)
        {
            SetDocState(idInternetOrderGlobal, EDocState.RETURN, reason);
        }

        /// <summary>Заказ сохранён (восстановление удалённого или отменённого, возврат из ожидания).</summary>
        public void SetDocState_SAVE(Guid idInternetOrderGlobal, string reason)
        {
            SetDocState(idInternetOrderGlobal, EDocState.SAVE, reason);
        }

        /// <summary>Заказ ожидает до даты dateWaitTo.</summary>
        public void SetDocState_WAIT(Guid idInternetOrderGlobal, string reason, DateTime dateWaitTo)
        {
            // The state is written first, through SetDocState, and DATE_WAIT_TO follows in a
            // separate statement. SetDocumentStateToSaveIfDateWaitToExpired later reads this date
            // to return the order to SAVE.
            SetDocState(idInternetOrderGlobal, EDocState.WAIT, reason);
            CustomDataService.ExecText(
                "UPDATE dbo.INTERNET_ORDER SET DATE_WAIT_TO = @DATE_WAIT_TO WHERE ID_INTERNET_ORDER_GLOBAL = @ID_INTERNET_ORDER_GLOBAL",
                CustomDataService.CreateSqlParameter("@DATE_WAIT_TO", SqlDbType.DateTime, dateWaitTo),
                CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER_GLOBAL", SqlDbType.UniqueIdentifier, idInternetOrderGlobal)).AsNonQuery();
        }

        /// <summary>Заказ ожидает товар от хаба.</summary>
        public void SetDocState_WAIT_HUB(Guid idInternetOrderGlobal, string reason)
        {
            // Unlike WAIT, no DATE_WAIT_TO is written here, so the expiry update never moves a
            // WAIT_HUB order back to SAVE.
            SetDocState(idInternetOrderGlobal, EDocState.WAIT_HUB, reason);
        }

        /// <summary>Заказ передан курьерской службе.</summary>
        public void SetDocState_SENT(Guid idInternetOrderGlobal, string reason)
        {
            SetDocState(idInternetOrderGlobal, EDocState.SENT, reason);
        }

        /// <summary>Отмена передачи курьерской службе: заказ снова отработан (отложенный чек).</summary>
        public void SetDocState_SENT_BACK(Guid idInternetOrderGlobal, string reason)
        {
            // There is no separate state for this: the order is set to PROC.
            SetDocState(idInternetOrderGlobal, EDocState.PROC, reason);
        }

        /// <summary>
        /// Меняет состояние заказа и запоминает причину смены; у восстановленного заказа снимается
        /// отметка об удалении.
        /// </summary>
        private void SetDocState(Guid idInternetOrderGlobal, EDocState state, string reason)
        {
            // The state is passed as the enum member name, so EDocState.SAVE becomes "SAVE", and
            // the CASE compares it with the literal 'SAVE'. Renaming that member would therefore
            // stop DATE_DELETED being cleared on restore. Any other state keeps DATE_DELETED; for
            // example, moving a deleted order to DONE keeps its deletion date. DATE_MODIFIED takes
            // the server clock. An unknown id matches no rows, which is not a database error.
            CustomDataService.ExecText(@"
UPDATE dbo.INTERNET_ORDER
SET DOCUMENT_STATE = @DOCUMENT_STATE,
    LAST_REASON_FOR_CHANGE_DOCUMENT_STATE = @REASON,
    DATE_DELETED = CASE WHEN @DOCUMENT_STATE = 'SAVE' THEN NULL ELSE DATE_DELETED END,
    DATE_MODIFIED = GETDATE()
WHERE ID_INTERNET_ORDER_GLOBAL = @ID_INTERNET_ORDER_GLOBAL",
                CustomDataService.CreateSqlParameter("@DOCUMENT_STATE", SqlDbType.VarChar, state.ToString()),
                CustomDataService.CreateNullableSqlParameter("@REASON", SqlDbType.NVarChar, reason),
                CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER_GLOBAL", SqlDbType.UniqueIdentifier, idInternetOrderGlobal)).AsNonQuery();
        }

        /// <summary>Снимает резерв товара, который держит заказ.</summary>
        public void ReserveDocClear(Guid idInternetOrderGlobal)
        {
            // Removes every DOC_RESERVE row keyed by this order's id. For an order that holds no
            // reserve, the statement deletes nothing.
            CustomDataService.ExecText(
                "DELETE FROM dbo.DOC_RESERVE WHERE ID_DOCUMENT_GLOBAL = @ID_INTERNET_ORDER_GLOBAL",
                CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER_GLOBAL", SqlDbType.UniqueIdentifier, idInternetOrderGlobal)).AsNonQuery();
        }

        /// <summary>
        /// Заказы, ожидавшие до даты DATE_WAIT_TO, которая уже прошла, снова становятся сохранёнными.
        /// </summary>
        public void SetDocumentStateToSaveIfDateWaitToExpired()
        {
            // Only WAIT orders whose date has passed by the server clock move: a DATE_WAIT_TO of
            // yesterday becomes SAVE, one of tomorrow stays WAIT, and a WAIT order with no date
            // stays WAIT. WAIT_HUB orders are never touched, and DATE_WAIT_TO and the last reason
            // are left as they were. The state names come from EDocState, so they match the values
            // SetDocState writes.
            CustomDataService.ExecText(@"
UPDATE dbo.INTERNET_ORDER
SET DOCUMENT_STATE = @SAVE, DATE_MODIFIED = GETDATE()
WHERE DOCUMENT_STATE = @WAIT AND DATE_WAIT_TO IS NOT NULL AND DATE_WAIT_TO < GETDATE()",
                CustomDataService.CreateSqlParameter("@SAVE", SqlDbType.VarChar, EDocState.SAVE.ToString()),
                CustomDataService.CreateSqlParameter("@WAIT", SqlDbType.VarChar, EDocState.WAIT.ToString())).AsNonQuery();
        }

        public void AddAddress(INTERNET_ORDER_ADDRESS address)
        {
            // The caller supplies the global id; this method creates none.
            CustomDataService.ExecText(@"
INSERT INTO dbo.INTERNET_ORDER_ADDRESS (ID_INTERNET_ORDER_ADDRESS_GLOBAL, ID_CONTRACTOR, ADDRESS)
VALUES (@ID, @ID_CONTRACTOR, @ADDRESS)", AddressParameters(address)).AsNonQuery();
        }

        public void EditAddress(INTERNET_ORDER_ADDRESS address)
        {
            // Every column but the key is overwritten from the object, so it must be fully filled
            // in. An id with no row updates nothing.
            CustomDataService.ExecText(@"
UPDATE dbo.INTERNET_ORDER_ADDRESS SET ID_CONTRACTOR = @ID_CONTRACTOR, ADDRESS = @ADDRESS
WHERE ID_INTERNET_ORDER_ADDRESS_GLOBAL = @ID", AddressParameters(address)).AsNonQuery();
        }

        public void DeleteAddress(INTERNET_ORDER_ADDRESS address)
        {
            // Only the id of the passed object is used.
            CustomDataService.ExecText("DELETE FROM dbo.INTERNET_ORDER_ADDRESS WHERE ID_INTERNET_ORDER_ADDRESS_GLOBAL = @ID",
                CustomDataService.CreateSqlParameter("@ID", SqlDbType.UniqueIdentifier, address.ID_INTERNET_ORDER_ADDRESS_GLOBAL)).AsNonQuery();
        }

        private static System.Data.SqlClient.SqlParameter[] AddressParameters(INTERNET_ORDER_ADDRESS address)
        {
            return new[]
            {
                CustomDataService.CreateSqlParameter("@ID", SqlDbType.UniqueIdentifier, address.ID_INTERNET_ORDER_ADDRESS_GLOBAL),
                CustomDataService.CreateSqlParameter("@ID_CONTRACTOR", SqlDbType.BigInt, address.ID_CONTRACTOR),
                CustomDataService.CreateNullableSqlParameter("@ADDRESS", SqlDbType.NVarChar, address.ADDRESS)
            };
        }

        public void AddEmployee(INTERNET_ORDER_EMPLOYEE employee)
        {
            // The fourteen columns are bound by name from EmployeeParameters, and the caller
            // supplies the global id. @ID_ADDRESS fills ID_INTERNET_ORDER_ADDRESS_GLOBAL.
            CustomDataService.ExecText(@"
INSERT INTO dbo.INTERNET_ORDER_EMPLOYEE (ID_INTERNET_ORDER_EMPLOYEE_GLOBAL, ID_CONTRACTOR, ID_INTERNET_ORDER_ADDRESS_GLOBAL,
    CODE, LAST_NAME, FIRST_NAME, MIDDLE_NAME, BIRTHDATE, SEX, JOB, ROOM, TEL_1, TEL_2, INFO)
VALUES (@ID, @ID_CONTRACTOR, @ID_ADDRESS, @CODE, @LAST_NAME, @FIRST_NAME, @MIDDLE_NAME, @BIRTHDATE, @SEX, @JOB, @ROOM, @TEL_1, @TEL_2, @INFO)",
                EmployeeParameters(employee)).AsNonQuery();
        }

        public void EditEmployee(INTERNET_ORDER_EMPLOYEE employee)
        {
            // Every column except the key is rewritten, so a value left empty on the object
            // replaces what the row held.
            CustomDataService.ExecText(@"
UPDATE dbo.INTERNET_ORDER_EMPLOYEE SET ID_CONTRACTOR = @ID_CONTRACTOR, ID_INTERNET_ORDER_ADDRESS_GLOBAL = @ID_ADDRESS,
    CODE = @CODE, LAST_NAME = @LAST_NAME, FIRST_NAME = @FIRST_NAME, MIDDLE_NAME = @MIDDLE_NAME, BIRTHDATE = @BIRTHDATE,
    SEX = @SEX, JOB = @JOB, ROOM = @ROOM, TEL_1 = @TEL_1, TEL_2 = @TEL_2, INFO = @INFO
WHERE ID_INTERNET_ORDER_EMPLOYEE_GLOBAL = @ID", EmployeeParameters(employee)).AsNonQuery();
        }

        public void DeleteEmployee(INTERNET_ORDER_EMPLOYEE employee)
        {
            CustomDataService.ExecText("DELETE FROM dbo.INTERNET_ORDER_EMPLOYEE WHERE ID_INTERNET_ORDER_EMPLOYEE_GLOBAL = @ID",
                CustomDataService.CreateSqlParameter("@ID", SqlDbType.UniqueIdentifier, employee.ID_INTERNET_ORDER_EMPLOYEE_GLOBAL)).AsNonQuery();
        }

        /// <summary>
        /// Built fresh for each statement for the same reason as AddressParameters.
        /// </summary>
        private static System.Data.SqlClient.SqlParameter[] EmployeeParameters(INTERNET_ORDER_EMPLOYEE employee)
        {
            // The address link, the text fields and the birth date go through
            // CreateNullableSqlParameter. The id, the contractor and SEX go through
            // CreateSqlParameter, and SEX is bound as a bit.
            return new[]
            {
                CustomDataService.CreateSqlParameter("@ID", SqlDbType.UniqueIdentifier, employee.ID_INTERNET_ORDER_EMPLOYEE_GLOBAL),
                CustomDataService.CreateSqlParameter("@ID_CONTRACTOR", SqlDbType.BigInt, employee.ID_CONTRACTOR),
                CustomDataService.CreateNullableSqlParameter("@ID_ADDRESS", SqlDbType.UniqueIdentifier, employee.ID_INTERNET_ORDER_ADDRESS_GLOBAL),
                CustomDataService.CreateNullableSqlParameter("@CODE", SqlDbType.NVarChar, employee.CODE),
                CustomDataService.CreateNullableSqlParameter("@LAST_NAME", SqlDbType.NVarChar, employee.LAST_NAME),
                CustomDataService.CreateNullableSqlParameter("@FIRST_NAME", SqlDbType.NVarChar, employee.FIRST_NAME),
                CustomDataService.CreateNullableSqlParameter("@MIDDLE_NAME", SqlDbType.NVarChar, employee.MIDDLE_NAME),
                CustomDataService.CreateNullableSqlParameter("@BIRTHDATE", SqlDbType.DateTime, employee.BIRTHDATE),
                CustomDataService.CreateSqlParameter("@SEX", SqlDbType.Bit, employee.SEX),
                CustomDataService.CreateNullableSqlParameter("@JOB", SqlDbType.NVarChar, employee.JOB),
                CustomDataService.CreateNullableSqlParameter("@ROOM", SqlDbType.NVarChar, employee.ROOM),
                CustomDataService.CreateNullableSqlParameter("@TEL_1", SqlDbType.NVarChar, employee.TEL_1),
                CustomDataService.CreateNullableSqlParameter("@TEL_2", SqlDbType.NVarChar, employee.TEL_2),
                CustomDataService.CreateNullableSqlParameter("@INFO", SqlDbType.NVarChar, employee.INFO)
            };
        }
    }
}

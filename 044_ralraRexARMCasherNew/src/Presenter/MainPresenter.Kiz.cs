/*
 * Checks a scanned marking code (KIZ, matched on gtin_sgtin) against the workstation's local
 * database. It also holds small static helpers over discount programs, card policies, customer
 * card info and cheque items. CheckKizExists_LocalArmDb counts non-deleted rows for the code. Zero
 * rows yields a user message asking for a full sync or another till, and any positive count yields
 * an empty string. When exactly one row is found and the KizLog72431 setting is "True", it also
 * logs the row as XML and installs a per-KIZ delete trigger that records that row's later deletion
 * in KIZ_DELETED_LOG_72431.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;

using Dapper;

using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.ARMCasherNew.Presenter
{
    public partial class MainPresenter
    {
        /// <summary>
        /// Проверка существования КИЗ в БД АРМ
        /// </summary>
        /// <added>09.09.2021</added>
        /// <param name="filter">Параметр поиска - отфильтрованный штрих-код</param>
        /// <returns>Сообщение пользователю об ошибке и дальнейшем алгоритме действий</returns>
        private string CheckKizExists_LocalArmDb(string filter)
        {
            ARMLogger.Trace("Начало проверки существования КИЗ в БД АРМ");

            int count = 0;

            using (SqlConnection connection = new SqlConnection(AppConfigManager.LocalConnectionString))
            {
                connection.Open();

                // COUNT(*) always returns exactly one row, so QueryFirstOrDefault yields the count
                // itself. Rows with a non-null deleted column are treated as removed and not
                // counted. The filter goes in as a Dapper parameter.
                count = connection.QueryFirstOrDefault<int>(@"SELECT COUNT(*)
                                                                          FROM kiz
                                                                          WHERE deleted IS NULL 
                                                                          AND gtin_sgtin = @filter", new { filter });
            }

            // With no match the method returns the user message here and skips the diagnostic
            // branch entirely. The "\r\r" pairs separate the paragraphs, and the offending code is
            // appended at the end.
            if (count == 0)
            {
                ARMLogger.Trace("Отсканированный КИЗ " + filter + " не найден в БД АРМ!");

                string messageResult = "Уважаемый пользователь!\r\r" +
                                       " Отсканированный КИЗ не найден в БД АРМ Кассира.\r\r" +
                                       " Необходимо провести полную синхронизацию АРМ («SHIFT+F4» - далее «Загрузка остатков полная») или перейти на другую кассу.\r\r" +
                                       " Проблемный КИЗ (GTIN+sGTIN): " + filter;

                ARMLogger.Trace("Конец проверки существования КИЗ в БД АРМ");

                return messageResult;
            }


            // The diagnostics run only when there is exactly one match and the setting string
            // equals "True" exactly, case included. A missing key gives null and fails the test.
            // With two or more matches, control falls through to the plain log at the end and
            // still returns an empty string.
            if (count == 1 && ConfigurationManager.AppSettings["KizLog72431"] == "True")
            {
                ARMLogger.Trace("Отсканированный КИЗ " + filter + " существует в БД АРМ. Количество найденных неудалённых записей КИЗ: " + count);

                #region Работа над проблемой "КИЗ не удалялится + есть дубликат"

                // This connection is never opened explicitly, because Dapper opens a closed
                // connection for each call and closes it again afterwards.
                using (SqlConnection connection = new SqlConnection(AppConfigManager.LocalConnectionString))
                {
                    // FOR XML PATH turns the row's columns into XML elements, so the whole record
                    // reaches the log as one string.
                    string xmlRecordKiz = connection.QueryFirstOrDefault<string>(@"SELECT TOP 1 *
                                                                              FROM kiz
                                                                              WHERE deleted IS NULL 
                                                                              AND gtin_sgtin = @filter
                                                                              FOR XML PATH                                                                              
                                                                              ", new { filter });

                    ARMLogger.Trace("Выводим XML-запись КИЗ из БД АРМ в лог: " + Environment.NewLine + xmlRecordKiz);

                    // The global id of the same single row both names the trigger and filters the
                    // deleted rows inside it.
                    Guid idKizGlobal = connection.QueryFirstOrDefault<Guid>(@"SELECT TOP 1 ID_KIZ_GLOBAL
                                                                              FROM kiz
                                                                              WHERE deleted IS NULL 
                                                                              AND gtin_sgtin = @filter                                                                                                                                                          
                                                                              ", new { filter });

                    // Creates a FOR DELETE trigger on KIZ once per KIZ, and the OBJECT_ID guard
                    // stops repeat scans from recreating it. The name uses the "N" format (32 hex
                    // digits, no hyphens) so it forms a valid identifier. Comparisons use the
                    // default hyphenated form in doubled quotes, because the body is itself a
                    // literal passed to EXEC. On a delete that includes this id, the trigger
                    // stores the deleted rows as XML, the session input buffer and the first
                    // CONTEXT_INFO byte as a replication flag. Nested firings and zero-row deletes
                    // return early.
                    connection.Execute($@"IF OBJECT_ID('DBO.TRG_KIZ_GUID_{idKizGlobal.ToString("N")}') IS NULL 
                                                    EXEC('CREATE TRIGGER DBO.TRG_KIZ_GUID_{idKizGlobal.ToString("N")} ON KIZ FOR DELETE
                                                            AS
                                                            IF @@ROWCOUNT = 0 RETURN
                                                            IF TRIGGER_NESTLEVEL(@@PROCID) > 1 RETURN

                                                            SET NOCOUNT ON

                                                            DECLARE @REPLICATION_FLAG BIT                                                            
                                                            SET @REPLICATION_FLAG = (SELECT CAST(SUBSTRING(CONTEXT_INFO, 1, 1) AS BIT) FROM MASTER.DBO.SYSPROCESSES WHERE SPID = @@SPID)

                                                            DECLARE @XML_INFO XML

                                                            IF EXISTS(SELECT * FROM DELETED WHERE ID_KIZ_GLOBAL = ''{idKizGlobal.ToString()}'')
                                                            BEGIN
                                                            SET @XML_INFO = 
                                                            (
                                                                SELECT 
                                                                (
                                                                    SELECT *
                                                                    FROM DELETED
                                                                    WHERE ID_KIZ_GLOBAL = ''{idKizGlobal.ToString()}''
                                                                    FOR XML PATH(''ROW''), ROOT(''DELETED''), TYPE
                                                                )
                                                                FOR XML PATH(''''), ROOT(''XML''), TYPE
                                                            )
    
                                                            CREATE TABLE #INP_BUFF (EVENTTYPE NVARCHAR(30), PARAMETERS INT, EVENTINFO NVARCHAR(max))

                                                            INSERT INTO #INP_BUFF EXEC(''DBCC INPUTBUFFER(@@SPID) WITH NO_INFOMSGS'')

                                                            INSERT INTO KIZ_DELETED_LOG_72431(TABLE_NAME, EVENTTYPE, PARAMETERS, EVENTINFO, XML_INFO, REPLICATION_FLAG, ID_KIZ_GLOBAL)
                                                            SELECT ''dbo.KIZ'', EVENTTYPE, PARAMETERS, EVENTINFO, @XML_INFO, @REPLICATION_FLAG, ''{idKizGlobal.ToString()}''
                                                            FROM #INP_BUFF
                                                            END
                                                            ')

                            ");
                }

                #endregion

                ARMLogger.Trace("Конец проверки существования КИЗ в БД АРМ");

                // An empty string tells the caller that the KIZ exists and that there is no
                // message to show.
                return string.Empty;
            }

            // Reached when there are two or more matches, or one match with the setting off.
            ARMLogger.Trace("Отсканированный КИЗ " + filter + " существует в БД АРМ. Количество найденных неудалённых записей КИЗ: " + count);

            ARMLogger.Trace("Конец проверки существования КИЗ в БД АРМ");

            return string.Empty;
        }

        /// <summary>
        /// Создает элемент программы скидок по программе
        /// </summary>
        /// <param name="program"></param>
        /// <returns></returns>
        static DISCOUNT_PROGRAM_ITEM TryToWork(DISCOUNT2_PROGRAM program)
        {
            // Copies the program's global id and the barcode entered for it into a new item.
            return new DISCOUNT_PROGRAM_ITEM(program.ID_DISCOUNT2_PROGRAM_GLOBAL, program.BARCODE_ENTERED);
        }

        /// <summary>
        /// Проверяет является ли политика картой
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        static bool ProperCards(DISCOUNT2_CARD_POLICY item)
        {
            // A policy counts as a card only when it references a card id; Guid.Empty means no
            // card is attached.
            return item.ID_DISCOUNT2_CARD_GLOBAL != Guid.Empty;
        }

        /// <summary>
        /// Возвращает пустые данные карты покупателя
        /// </summary>
        /// <param name="customerInfo"></param>
        /// <returns></returns>
        static bool GetEmptyCustomerInfo(out CustomerCardInfo customerInfo)
        {
            // This always succeeds. The last-digits and client-id fields are set to empty strings
            // rather than left null.
            customerInfo = new CustomerCardInfo
            {
                Last4Digit = string.Empty,
                ClientId = string.Empty
            };

            return true;
        }

        /// <summary>
        /// Проверяет, что в позиции с КИЗ отсканированы не все КИЗ
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        static bool HasMissingKiz(CHEQUE_ITEM item)
        {
            // Non-KIZ items always give false. For example, QUANTITY 3 with 2 scanned codes gives
            // 3 > 2, so it returns true, while 2 scanned codes for QUANTITY 2 gives false.
            return item.IS_KIZ && item.QUANTITY > item.Kiz.Count;
        }

        /// <summary>
        /// Возвращает количество позиции чека
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        static decimal GetItemQuantity(CHEQUE_ITEM item)
        {
            return item.QUANTITY;
        }

        /// <summary>
        /// Возвращает количество позиции чека для подсчета итога
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        static decimal GetTotalQuantity(CHEQUE_ITEM item)
        {
            // Returns the same raw QUANTITY as GetItemQuantity, with no adjustment for the total.
            return item.QUANTITY;
        }

        /// <summary>
        /// Данные об удаленных из чека КИЗ
        /// </summary>
        private class RemovedKizData
        {
            public Guid IdChequeGlobal { get; set; }

            public long KkmNumber { get; set; }

            public Guid IdCashSessionGlobal { get; set; }

            /// <summary>
            /// Удаленные КИЗ по позициям чека
            /// </summary>
            public Dictionary<Guid, List<KizItem>> ChequeItemKizRemovedDict { get; set; }

            public RemovedKizData()
            {
                // Creating the dictionary here lets callers add removed-KIZ lists without checking
                // it for null first.
                ChequeItemKizRemovedDict = new Dictionary<Guid, List<KizItem>>();
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.UpdatePlan
{
    /// <summary>
    /// Планы обновления в таблицах UPDATE_PLAN, UPDATE_PLAN_ATTACHMENT и UPDATE_PLAN_CONTRACTOR.
    /// </summary>
    public class UpdatePlan_BL
    {
        /// <summary>Аптека этой базы: её запись REPLICATION_CONFIG отмечена IS_SELF.</summary>
        internal const string SelfContractorSql = "SELECT TOP 1 ID_CONTRACTOR_GLOBAL FROM dbo.REPLICATION_CONFIG WHERE IS_SELF = 1";

        /// <summary>
        /// Соединение с серверной БД программы (MultiServerBL.ServerConnectionString: у кассы — её
        /// ServerConnectionString, у остальных программ — их ConnectionString). Без строки
        /// подключения — ошибка БД (DbException), как у недоступного сервера.
        /// </summary>
        internal static SqlConnection Open()
        {
            if (string.IsNullOrEmpty(MultiServerBL.ServerConnectionString))
                throw new NotConfiguredException();
            SqlConnection connection = new SqlConnection(MultiServerBL.ServerConnectionString);
            connection.Open();
            return connection;
        }

        private class NotConfiguredException : System.Data.Common.DbException
        {
            public NotConfiguredException() : base("Строка подключения к серверной БД не задана.")
            {
            }
        }

        internal static SqlCommand Command(SqlConnection connection, string sql, params object[] nameValues)
        {
            SqlCommand command = new SqlCommand(sql, connection);
            for (int i = 0; i < nameValues.Length; i += 2)
                command.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1] ?? DBNull.Value);
            return command;
        }

        public UpdatePlan CreateUpdatePlan()
        {
            return new UpdatePlan { ID_UPDATE_PLAN_GLOBAL = Guid.NewGuid(), DATE_CREATE = DateTime.Now, CRITICAL_DATE = DateTime.Today.AddDays(7), LAST_STATUS = (int)UpdateStatusType.New };
        }

        public UpdatePlan LoadUpdatePlan(Guid id)
        {
            using (SqlConnection connection = Open())
                return LoadUpdatePlan(connection, id);
        }

        internal static UpdatePlan LoadUpdatePlan(SqlConnection connection, Guid id)
        {
            UpdatePlan plan = null;
            using (SqlDataReader reader = Command(connection,
                "SELECT NAME, DESCRIPTION, CURRENT_VERSION, CRITICAL_DATE, LAST_STATUS, DATE_CREATE FROM dbo.UPDATE_PLAN WHERE ID_UPDATE_PLAN_GLOBAL = @ID",
                "@ID", id).ExecuteReader())
            {
                if (reader.Read())
                {
                    plan = new UpdatePlan
                    {
                        ID_UPDATE_PLAN_GLOBAL = id,
                        NAME = reader["NAME"] as string,
                        DESCRIPTION = reader["DESCRIPTION"] as string,
                        CURRENT_VERSION = reader["CURRENT_VERSION"] as string,
                        CRITICAL_DATE = reader["CRITICAL_DATE"] as DateTime? ?? DateTime.MinValue,
                        LAST_STATUS = reader["LAST_STATUS"] == DBNull.Value ? 0 : Convert.ToInt32(reader["LAST_STATUS"]),
                        DATE_CREATE = reader["DATE_CREATE"] as DateTime? ?? DateTime.MinValue
                    };
                }
            }
            if (plan == null)
                return null;
            ACCESS_POINT_BL points = new ACCESS_POINT_BL(connection.ConnectionString);
            using (SqlDataReader reader = Command(connection,
                "SELECT ID_FILE_GLOBAL, STORED_NAME, LOCAL_NAME, CRC, ID_ACCESS_POINT FROM dbo.UPDATE_PLAN_ATTACHMENT WHERE ID_UPDATE_PLAN_GLOBAL = @ID",
                "@ID", id).ExecuteReader())
            {
                while (reader.Read())
                {
                    plan.Attachments.Add(new UpdatePlanAttachment
                    {
                        ID_FILE_GLOBAL = reader.GetGuid(0),
                        ID_UPDATE_PLAN_GLOBAL = id,
                        STORED_NAME = reader["STORED_NAME"] as string,
                        LOCAL_NAME = reader["LOCAL_NAME"] as string,
                        CRC = reader["CRC"] == DBNull.Value ? 0 : Convert.ToInt64(reader["CRC"]),
                        ID_ACCESS_POINT = reader["ID_ACCESS_POINT"] == DBNull.Value ? 0 : Convert.ToInt64(reader["ID_ACCESS_POINT"])
                    });
                }
            }
            foreach (UpdatePlanAttachment attachment in plan.Attachments)
                attachment.AccessPoint = points.Load(attachment.ID_ACCESS_POINT);
            using (SqlDataReader reader = Command(connection,
                "SELECT ID_CONTRACTOR_GLOBAL FROM dbo.UPDATE_PLAN_CONTRACTOR WHERE ID_UPDATE_PLAN_GLOBAL = @ID", "@ID", id).ExecuteReader())
            {
                while (reader.Read())
                    plan.Contractors.Add(reader.GetGuid(0));
            }
            return plan;
        }

        /// <summary>
        /// Сохраняет план: новые файлы отправляются на свои точки доступа, затем план, файлы и
        /// аптеки записываются заново.
        /// </summary>
        public void SaveUpdatePlan(UpdatePlan plan)
        {
            if (string.IsNullOrEmpty(plan.CURRENT_VERSION))
                throw new UpdatePlanException("В плане обновления не указаны версии");
            foreach (UpdatePlanAttachment attachment in plan.Attachments.Where(a => !string.IsNullOrEmpty(a.LocalPath)))
            {
                if (attachment.AccessPoint == null)
                    throw new UpdatePlanException(string.Format("Для файла {0} не выбрана точка доступа", attachment.LOCAL_NAME));
                new AccessPointManager(attachment.AccessPoint).Send(attachment.LocalPath, attachment.STORED_NAME);
                attachment.ID_ACCESS_POINT = attachment.AccessPoint.ID_ACCESS_POINT;
                attachment.LocalPath = null;
            }
            using (SqlConnection connection = Open())
            using (SqlTransaction transaction = connection.BeginTransaction())
            {
                Exec(connection, transaction, @"
IF EXISTS (SELECT 1 FROM dbo.UPDATE_PLAN WHERE ID_UPDATE_PLAN_GLOBAL = @ID)
    UPDATE dbo.UPDATE_PLAN SET NAME = @NAME, DESCRIPTION = @DESCRIPTION, CURRENT_VERSION = @VERSION, CRITICAL_DATE = @CRITICAL_DATE
    WHERE ID_UPDATE_PLAN_GLOBAL = @ID
ELSE
    INSERT INTO dbo.UPDATE_PLAN (ID_UPDATE_PLAN_GLOBAL, NAME, DESCRIPTION, CURRENT_VERSION, CRITICAL_DATE, LAST_STATUS, DATE_CREATE)
    VALUES (@ID, @NAME, @DESCRIPTION, @VERSION, @CRITICAL_DATE, @NEW, GETDATE());
DELETE FROM dbo.UPDATE_PLAN_ATTACHMENT WHERE ID_UPDATE_PLAN_GLOBAL = @ID;
DELETE FROM dbo.UPDATE_PLAN_CONTRACTOR WHERE ID_UPDATE_PLAN_GLOBAL = @ID;",
                    "@ID", plan.ID_UPDATE_PLAN_GLOBAL, "@NAME", plan.NAME, "@DESCRIPTION", plan.DESCRIPTION,
                    "@VERSION", plan.CURRENT_VERSION, "@CRITICAL_DATE", plan.CRITICAL_DATE == DateTime.MinValue ? (object)null : plan.CRITICAL_DATE,
                    "@NEW", (int)UpdateStatusType.New);
                foreach (UpdatePlanAttachment attachment in plan.Attachments)
                {
                    if (attachment.ID_FILE_GLOBAL == Guid.Empty)
                        attachment.ID_FILE_GLOBAL = Guid.NewGuid();
                    Exec(connection, transaction, @"
INSERT INTO dbo.UPDATE_PLAN_ATTACHMENT (ID_FILE_GLOBAL, ID_UPDATE_PLAN_GLOBAL, STORED_NAME, LOCAL_NAME, CRC, ID_ACCESS_POINT)
VALUES (@ID_FILE, @ID, @STORED_NAME, @LOCAL_NAME, @CRC, @ID_ACCESS_POINT)",
                        "@ID_FILE", attachment.ID_FILE_GLOBAL, "@ID", plan.ID_UPDATE_PLAN_GLOBAL, "@STORED_NAME", attachment.STORED_NAME,
                        "@LOCAL_NAME", attachment.LOCAL_NAME, "@CRC", attachment.CRC, "@ID_ACCESS_POINT", attachment.ID_ACCESS_POINT);
                }
                foreach (Guid contractor in plan.Contractors.Distinct())
                {
                    Exec(connection, transaction, @"
INSERT INTO dbo.UPDATE_PLAN_CONTRACTOR (ID_UPDATE_PLAN_CONTRACTOR_GLOBAL, ID_UPDATE_PLAN_GLOBAL, ID_CONTRACTOR_GLOBAL, STATUS)
VALUES (NEWID(), @ID, @ID_CONTRACTOR, 0)", "@ID", plan.ID_UPDATE_PLAN_GLOBAL, "@ID_CONTRACTOR", contractor);
                }
                transaction.Commit();
            }
        }

        private static void Exec(SqlConnection connection, SqlTransaction transaction, string sql, params object[] nameValues)
        {
            using (SqlCommand command = Command(connection, sql, nameValues))
            {
                command.Transaction = transaction;
                command.ExecuteNonQuery();
            }
        }

        public void DeleteUpdatePlan(DataRowItem item)
        {
            using (SqlConnection connection = Open())
            using (SqlTransaction transaction = connection.BeginTransaction())
            {
                Exec(connection, transaction, @"
DELETE FROM dbo.UPDATE_STEP WHERE ID_UPDATE_PLAN_CONTRACTOR_GLOBAL IN
    (SELECT ID_UPDATE_PLAN_CONTRACTOR_GLOBAL FROM dbo.UPDATE_PLAN_CONTRACTOR WHERE ID_UPDATE_PLAN_GLOBAL = @ID);
DELETE FROM dbo.UPDATE_PLAN_CONTRACTOR WHERE ID_UPDATE_PLAN_GLOBAL = @ID;
DELETE FROM dbo.UPDATE_PLAN_ATTACHMENT WHERE ID_UPDATE_PLAN_GLOBAL = @ID;
DELETE FROM dbo.UPDATE_PLAN WHERE ID_UPDATE_PLAN_GLOBAL = @ID;", "@ID", item.Guid);
                transaction.Commit();
            }
        }

        /// <summary>План принят к рассылке аптекам.</summary>
        public void SetPlanAcceped(Guid id)
        {
            using (SqlConnection connection = Open())
                Command(connection, "UPDATE dbo.UPDATE_PLAN SET LAST_STATUS = @STATUS WHERE ID_UPDATE_PLAN_GLOBAL = @ID",
                    "@STATUS", (int)UpdateStatusType.Accepted, "@ID", id).ExecuteNonQuery();
        }

        /// <summary>Принятие можно отменить, пока ни одна аптека не начала обновляться.</summary>
        public bool CanBeCancelled(Guid id)
        {
            using (SqlConnection connection = Open())
                return Convert.ToInt32(Command(connection,
                    "SELECT COUNT(*) FROM dbo.UPDATE_PLAN_CONTRACTOR WHERE ID_UPDATE_PLAN_GLOBAL = @ID AND STATUS <> 0", "@ID", id).ExecuteScalar()) == 0;
        }

        public void CancelAcceptionOfUpdatePlan(Guid id)
        {
            if (!CanBeCancelled(id))
                throw new UpdatePlanException("План уже выполняется аптеками, его принятие нельзя отменить");
            using (SqlConnection connection = Open())
                Command(connection, "UPDATE dbo.UPDATE_PLAN SET LAST_STATUS = @STATUS WHERE ID_UPDATE_PLAN_GLOBAL = @ID",
                    "@STATUS", (int)UpdateStatusType.New, "@ID", id).ExecuteNonQuery();
        }

        /// <summary>План обновляет и аптеку этой базы.</summary>
        public bool IsPlanContainsSelfContractor(Guid id)
        {
            using (SqlConnection connection = Open())
                return Convert.ToInt32(Command(connection,
                    "SELECT COUNT(*) FROM dbo.UPDATE_PLAN_CONTRACTOR WHERE ID_UPDATE_PLAN_GLOBAL = @ID AND ID_CONTRACTOR_GLOBAL IN (" + SelfContractorSql + ")",
                    "@ID", id).ExecuteScalar()) > 0;
        }

        /// <summary>Точки доступа, через которые можно разослать файлы плана (каталог и FTP).</summary>
        public IEnumerable<ACCESS_POINT> GetUsableAccessPoints()
        {
            return new ACCESS_POINT_BL().List().Where(p => p.ActiveProtocolEnum == AccessPointProtocol.FILE || p.ActiveProtocolEnum == AccessPointProtocol.FTP);
        }
    }
}

/*
 * Works with the update-plan tables for this database's own pharmacy. UpdatePlanContractor_BL
 * finds the pharmacy's accepted and unfinished plan entry, records each status change together
 * with a step row, and stamps notification times. UpdateStep_BL loads UPDATE_STEP rows joined to
 * their plan entries, attaches the loaded plans, and marks failure steps as reported. Each method
 * opens its own connection through UpdatePlan_BL.Open and closes it when done. The "self" queries
 * splice UpdatePlan_BL.SelfContractorSql into an IN clause to keep only this database's
 * contractor. Methods that write also change the passed object before the database call, so the
 * object shows the new value even if the write fails.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace ralraRex.CommonEx.UpdatePlan
{
    /// <summary>
    /// Ход плана обновления у аптеки этой базы (сервер обновлений): действующий план, состояния и
    /// напоминания.
    /// </summary>
    public class UpdatePlanContractor_BL
    {
        private static readonly UpdatePlanContractor_BL instance = new UpdatePlanContractor_BL();

        public static UpdatePlanContractor_BL Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Принятый и не завершённый план аптеки этой базы; null - такого нет.
        /// </summary>
        public UpdatePlanContractor LoadUpdatedContractorSelf()
        {
            // The same connection serves the reader and then LoadUpdatePlan. The reader is closed
            // first, because SqlClient cannot run a second command on a connection while a reader
            // is still open on it, unless MARS is enabled.
            using (SqlConnection connection = UpdatePlan_BL.Open())
            {
                UpdatePlanContractor contractor = null;
                Guid planId = Guid.Empty;
                // When several plans qualify, TOP 1 with ORDER BY CRITICAL_DATE picks the earliest
                // critical date; SQL Server sorts NULL critical dates before any date.
                using (SqlDataReader reader = UpdatePlan_BL.Command(connection, @"
SELECT TOP 1 PC.ID_UPDATE_PLAN_CONTRACTOR_GLOBAL, PC.ID_CONTRACTOR_GLOBAL, PC.STATUS, PC.LAST_INFORM_DATETIME, P.ID_UPDATE_PLAN_GLOBAL
FROM dbo.UPDATE_PLAN_CONTRACTOR AS PC
    JOIN dbo.UPDATE_PLAN AS P ON P.ID_UPDATE_PLAN_GLOBAL = PC.ID_UPDATE_PLAN_GLOBAL
WHERE P.LAST_STATUS = @ACCEPTED AND PC.STATUS <> @COMPLETE AND PC.ID_CONTRACTOR_GLOBAL IN (" + UpdatePlan_BL.SelfContractorSql + @")
ORDER BY P.CRITICAL_DATE",
                    "@ACCEPTED", (int)UpdateStatusType.Accepted, "@COMPLETE", (int)UpdateStatusType.Complite).ExecuteReader())
                {
                    if (reader.Read())
                    {
                        contractor = new UpdatePlanContractor
                        {
                            ID_UPDATE_PLAN_CONTRACTOR_GLOBAL = reader.GetGuid(0),
                            ID_CONTRACTOR_GLOBAL = reader.GetGuid(1),
                            CurrentStatus = (UpdateStatusType)Convert.ToInt32(reader[2]),
                            LAST_INFORM_DATETIME = reader[3] as DateTime? ?? DateTime.MinValue
                        };
                        // The plan key is kept so the plan can be loaded after the reader is
                        // closed.
                        planId = reader.GetGuid(4);
                    }
                }
                if (contractor != null)
                    contractor.Plan = UpdatePlan_BL.LoadUpdatePlan(connection, planId);
                return contractor;
            }
        }

        public void UpdateNotifyDatetime(UpdatePlanContractor contractor)
        {
            // Uses the client clock, while status steps are stamped by the server with GETDATE().
            contractor.LAST_INFORM_DATETIME = DateTime.Now;
            using (SqlConnection connection = UpdatePlan_BL.Open())
                UpdatePlan_BL.Command(connection,
                    "UPDATE dbo.UPDATE_PLAN_CONTRACTOR SET LAST_INFORM_DATETIME = @DATE WHERE ID_UPDATE_PLAN_CONTRACTOR_GLOBAL = @ID",
                    "@DATE", contractor.LAST_INFORM_DATETIME, "@ID", contractor.ID_UPDATE_PLAN_CONTRACTOR_GLOBAL).ExecuteNonQuery();
        }

        /// <summary>
        /// Новое состояние аптеки по плану и запись шага с описанием в ход обновления.
        /// </summary>
        public void AddUpdateStatus(UpdatePlanContractor contractor, UpdateStatusType status, UpdateStepType step, string description)
        {
            if (contractor == null)
                throw new ArgumentNullException("contractor");
            contractor.CurrentStatus = status;
            using (SqlConnection connection = UpdatePlan_BL.Open())
            {
                // The step row is inserted even if the UPDATE matched no plan entry row. Its DATE
                // is server time.
                UpdatePlan_BL.Command(connection, @"
UPDATE dbo.UPDATE_PLAN_CONTRACTOR SET STATUS = @STATUS WHERE ID_UPDATE_PLAN_CONTRACTOR_GLOBAL = @ID;
INSERT INTO dbo.UPDATE_STEP (ID_UPDATE_STEP_GLOBAL, ID_UPDATE_PLAN_CONTRACTOR_GLOBAL, STEP, STATUS, DATE, DESCRIPTION)
VALUES (NEWID(), @ID, @STEP, @STATUS, GETDATE(), @DESCRIPTION);",
                    "@STATUS", (int)status, "@ID", contractor.ID_UPDATE_PLAN_CONTRACTOR_GLOBAL, "@STEP", (int)step, "@DESCRIPTION", description).ExecuteNonQuery();
            }
        }

        public void AddUpdateStatus(UpdatePlanContractor contractor, UpdateStatusType status, UpdateStepType step, Exception exception)
        {
            // The description is the exception's full ToString text, with type, message and stack
            // trace; a null exception stores a null description.
            AddUpdateStatus(contractor, status, step, exception == null ? null : exception.ToString());
        }
    }

    /// <summary>
    /// Записи хода обновления (UPDATE_STEP).
    /// </summary>
    public class UpdateStep_BL
    {
        private static readonly UpdateStep_BL instance = new UpdateStep_BL();

        public static UpdateStep_BL Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Has no WHERE clause: Load appends " WHERE ", the caller's bare condition and an ORDER BY
        /// on the step date.
        /// </summary>
        private const string SelectSql = @"
SELECT S.ID_UPDATE_STEP_GLOBAL, S.STEP, S.STATUS, S.DATE, S.DESCRIPTION, S.NOTIFY_DATE,
       PC.ID_UPDATE_PLAN_CONTRACTOR_GLOBAL, PC.ID_CONTRACTOR_GLOBAL, PC.ID_UPDATE_PLAN_GLOBAL
FROM dbo.UPDATE_STEP AS S
    JOIN dbo.UPDATE_PLAN_CONTRACTOR AS PC ON PC.ID_UPDATE_PLAN_CONTRACTOR_GLOBAL = S.ID_UPDATE_PLAN_CONTRACTOR_GLOBAL";

        private static List<UpdateStep> Load(string where, params object[] nameValues)
        {
            List<UpdateStep> steps = new List<UpdateStep>();
            // Kept parallel to steps by index, so the plan key at position i belongs to step i.
            List<Guid> planIds = new List<Guid>();
            using (SqlConnection connection = UpdatePlan_BL.Open())
            {
                using (SqlDataReader reader = UpdatePlan_BL.Command(connection, SelectSql + " WHERE " + where + " ORDER BY S.DATE", nameValues).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        steps.Add(new UpdateStep
                        {
                            ID_UPDATE_STEP_GLOBAL = reader.GetGuid(0),
                            STEP = Convert.ToInt32(reader[1]),
                            STATUS = Convert.ToInt32(reader[2]),
                            DATE = reader[3] as DateTime? ?? DateTime.MinValue,
                            DESCRIPTION = reader[4] as string,
                            NOTIFY_DATE = reader[5] as DateTime? ?? DateTime.MinValue,
                            UPContractor = new UpdatePlanContractor { ID_UPDATE_PLAN_CONTRACTOR_GLOBAL = reader.GetGuid(6), ID_CONTRACTOR_GLOBAL = reader.GetGuid(7) }
                        });
                        planIds.Add(reader.GetGuid(8));
                    }
                }
                // The cache loads each distinct plan once. For example, five steps across two
                // plans make two LoadUpdatePlan calls, and steps of one plan share one UpdatePlan
                // object.
                Dictionary<Guid, UpdatePlan> plans = new Dictionary<Guid, UpdatePlan>();
                for (int i = 0; i < steps.Count; i++)
                {
                    UpdatePlan plan;
                    if (!plans.TryGetValue(planIds[i], out plan))
                        plans[planIds[i]] = plan = UpdatePlan_BL.LoadUpdatePlan(connection, planIds[i]);
                    steps[i].UPContractor.Plan = plan;
                }
            }
            return steps;
        }

        /// <summary>Ход обновления по плану id.</summary>
        public List<UpdateStep> UpdateStepLoadItems(Guid id)
        {
            return Load("PC.ID_UPDATE_PLAN_GLOBAL = @ID", "@ID", id);
        }

        /// <summary>Ошибки обновления аптеки этой базы, о которых ещё не сообщали.</summary>
        public List<UpdateStep> UpdateStepLoadFailureSelf()
        {
            // NOTIFY_DATE IS NULL keeps only unreported failures. After UpdateStepSetNotifyDate
            // fills it in, that step no longer appears here.
            return Load("S.STEP = @FAILURE AND S.NOTIFY_DATE IS NULL AND PC.ID_CONTRACTOR_GLOBAL IN (" + UpdatePlan_BL.SelfContractorSql + ")",
                "@FAILURE", (int)UpdateStepType.Failure);
        }

        public void UpdateStepSetNotifyDate(UpdateStep step)
        {
            // The object takes the client time before the UPDATE runs.
            step.NOTIFY_DATE = DateTime.Now;
            using (SqlConnection connection = UpdatePlan_BL.Open())
                UpdatePlan_BL.Command(connection, "UPDATE dbo.UPDATE_STEP SET NOTIFY_DATE = @DATE WHERE ID_UPDATE_STEP_GLOBAL = @ID",
                    "@DATE", step.NOTIFY_DATE, "@ID", step.ID_UPDATE_STEP_GLOBAL).ExecuteNonQuery();
        }
    }
}

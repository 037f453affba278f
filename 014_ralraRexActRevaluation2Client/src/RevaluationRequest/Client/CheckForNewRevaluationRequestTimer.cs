/*
 * When the revaluation request module is licensed, this timer job reads an integer state from a
 * stored procedure. It hands the state to the RevaluationRequest toolbar item as a
 * RevaluationRequestImageState.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Interfaces;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Client
{
    class CheckForNewRevaluationRequestTimer : ITimer
    {
        public void Run()
        {
            if (!LicenseChecker.TryModuleLicensed(LicensedModules.RevaluationRequest))
                return;

            var prm = new SqlParameter("@RES", SqlDbType.Int) { Direction = ParameterDirection.Output };
            CustomDataService.ExecStoredProc("dbo.GET_REVALUATION_REQUESTS_STATE", new[] { prm }).AsNonQuery();
            // A NULL output is read as 0 before conversion.
            int res = Convert.IsDBNull(prm.Value) ? 0 : Convert.ToInt32(prm.Value);
            // The state is captured by the lambda, so the enum conversion runs only when the
            // toolbar code invokes it.
            AppManager.ChangeImageToolStripItem(() => (RevaluationRequestImageState)Utils.EnumConvert(typeof(RevaluationRequestImageState), res, 0), "RevaluationRequest");
        }

        public string Code
        {
            get { return this.GetType().FullName + ", " + this.GetType().Assembly.GetName().Name; }
        }
    }
}

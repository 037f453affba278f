/*
 * When the revaluation request module is licensed, this timer job runs a stored procedure that
 * reports through a bit output whether any lots qualify for revaluation. It then passes a callback
 * returning the negated result to the Revaluation toolbar item's greyscale handler.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Interfaces;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.ActRevaluation2.Client
{
    class CheckForNewOptPriceLotsRevaluationTimer : ITimer
    {
        public void Run()
        {
            if (!LicenseChecker.TryModuleLicensed(LicensedModules.RevaluationRequest))
                return;
            // Проверим Еденичные лоты, попавшие в ОПТПРАЙС
            var prm = new SqlParameter("@RES", SqlDbType.Bit) { Direction = ParameterDirection.Output };
            CustomDataService.ExecStoredProc("dbo.USP_CHECK_LOTS_FOR_REVALUATION", new[] { prm }).AsNonQuery();
            // A NULL output counts as false, the same as 0.
            bool res = !Convert.IsDBNull(prm.Value) && Convert.ToBoolean(prm.Value);
            AppManager.GrayScaleToolStripItem(delegate { return !res; }, "Revaluation");
        }

        public string Code
        {
            get { return this.GetType().FullName + ", " + this.GetType().Assembly.GetName().Name; }
        }
    }
}

/*
 * Opens the queries form when the query executor module is licensed, and otherwise shows an error
 * box and returns.
 */
using System;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using System.Windows.Forms;

namespace ralraRex.QueryExecutor.Action
{
    public class QueryExecutorPluginModule : IPluginModule
    {

        #region IPluginModule Members

        public void Execute()
        {
            if (!LicenseChecker.TryModuleLicensed(LicensedModules.query_executor))
            {
                // The message reports missing rights, and the return that follows means no form is
                // created for an unlicensed user.
                MessageBox.Show("Отсутствуют права", "Ошибка",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            var frmQueryExecutor = new Client.QueriesForm();
            AppManager.RegisterForm(frmQueryExecutor, "");
            frmQueryExecutor.Show();
        }

        #endregion
    }
}

/*
 * Module entry point: it checks the license for the module, then opens the automatic request
 * dialog through AutoRequestController in edit mode.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Request.Summary.BusinessObjects;
using ralraRex.Request.Summary.Server;
using ralraRex.MetaData;

namespace ralraRex.Request.Summary.Client
{
    public class AutoRequest : IPluginModule
    {
        #region IPluginModule Members

        public void Execute()
        {
            LicenseChecker.IsModuleLicensed(ralraRex.MetaData.LicensedModules.ralraRexSS);
            AutoRequestController obj = new AutoRequestController();
            // An empty row item is enough, since the controller's Load takes no data from it and
            // reads the stored business object and registry settings instead.
            obj.EditDialog(new DataRowItem(), EEditMode.Edit);
        }

        #endregion
    }
}

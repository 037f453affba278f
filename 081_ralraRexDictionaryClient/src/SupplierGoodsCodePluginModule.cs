/*
 * Opens the supplier goods code list screen. If a SupplierGoodsCodeCollectionForm is already open,
 * that form is activated and no second one is created.
 */
using System.Collections.Generic;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client
{
    public class SupplierGoodsCodePluginModule : IPluginModule
    {
        #region IPluginModule Members

        public void Execute()
        {
            var collectionForm = AppManager.FindChildForm(f => f is SupplierGoodsCodeCollectionForm);
            if (collectionForm != null)
            {
                collectionForm.Activate();
                return;
            }

            var collectionController = new SupplierGoodsCodeCollectionController();
            collectionController.Edit();
        }

        #endregion
    }
}

/*
 * Grid action that starts a new production record through ProductionController. It is always
 * enabled.
 */
using System.Data;
using ralraRex.Production.BusinessObjects;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Production.Client
{
    public class ProductionAdd : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            // Null is passed as the item because Add mode starts with no existing record.
            new ProductionController(gridController).Edit(null, EEditMode.Add);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // The action ignores the selection because adding needs no current row.
            return true;
        }
        #endregion
    }
}

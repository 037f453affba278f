/*
 * A plugin form built from the metadata of the LOT_MOVEMENT plugin view. ShowDocument puts the
 * table and document ids into the first grid's parameters, then shows the form non-modally and
 * centred on screen.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Client;

namespace ralraRex.Client.Core
{
    public class StoreMovementForm : PluginFormView
    {
        public StoreMovementForm()
            : base(AppManager.GetPluginView("LOT_MOVEMENT").MetaPlugin)
        {
        }

        public void ShowDocument(long tableId, System.Guid documentId)
        {
            base.Grid(0).SetParameterValue("@ID_TABLE", tableId);
            base.Grid(0).SetParameterValue("@ID_DOCUMENT", documentId);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Show();
        }
    }
}

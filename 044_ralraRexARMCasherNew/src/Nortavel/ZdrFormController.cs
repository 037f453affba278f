/*
 * Opens the order dialog modally with this controller attached so the form can call back into it,
 * then serves the form's requests. Save stores the order header and then its items through the
 * business layer. Send hands both to the actions class. LoadGoodsList returns web API search
 * results for a filter text.
 */
using System.Collections.Generic;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.CommonEx;
using ralraRex.NortaVel.Api;
using ralraRex.NortaVel.UI;

namespace ralraRex.ARMCasherNew.Nortavel
{
    public class ZdrFormController
    {
        public void Execute()
        {
            ShowForm();
        }

        private void ShowForm()
        {
            // The using block disposes the form once ShowDialog returns, so the controller link
            // lasts only for this one modal session.
            using (var frm = new FrmNortavelOrder())
            {
                frm.Controller = this;
                frm.ShowDialog();
            }
        }

        public void Save(ralraRex.NortaVel.UI.NortavelBL.NortavelOrder order, List<NortavelBL.NortavelOrderItem> items)
        {
            var zdrBl = new NortavelBL(MultiServerBL.ServerConnectionString);
            // The header is saved first and the items follow under its ID_NORTAVEL_ORDERS_GLOBAL.
            zdrBl.Save(order);
            zdrBl.SaveItems(order.ID_NORTAVEL_ORDERS_GLOBAL, items);
        }

        public void Send(ralraRex.NortaVel.UI.NortavelBL.NortavelOrder order, List<NortavelBL.NortavelOrderItem> items)
        {
            var zdrAction = new NortavelActions(MultiServerBL.ServerConnectionString);
            zdrAction.SendOrder(order, items);
        }

        internal List<GoodsItem> LoadGoodsList(string filter)
        {
            var api = new NortavelWebApi(new NortavelSettings(""));
            return api.GetSearchResultAll(filter);
        }
    }
}

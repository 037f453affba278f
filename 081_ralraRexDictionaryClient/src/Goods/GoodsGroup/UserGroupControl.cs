/*
 * Plugin module whose Execute creates a new user group form on each call, initializes it,
 * registers it with AppManager, and then shows it.
 */
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Dictionary.Client.Goods;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client.Goods.GoodsGroup
{
    public class UserGroupControl : IPluginModule
    {
        public void Execute()
        {
            UserGroupForm frmGoodsGroup = new UserGroupForm();
            frmGoodsGroup.Init();
            AppManager.RegisterForm(frmGoodsGroup);
            frmGoodsGroup.Show();
        }
    }
}

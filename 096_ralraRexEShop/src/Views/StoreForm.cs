/*
 * Form that links a warehouse to an online-shop region. Both are picked from dictionary selectors.
 * Save, the BaseForm override, checks that each selector has a guid and then passes the pair to
 * the data manager.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.EShop.Data.Managers;
using ralraRex.MetaData.Core;

namespace ralraRex.EShop.Views
{
    /// <summary>
    /// Добавление склада в интернет-магазин: склад и регион, в котором он работает
    /// (связь склада с регионом добавляется неактивной).
    /// </summary>
    public class StoreForm : BaseForm
    {
        private readonly MetaPluginDictionarySelectControl ucStore = new MetaPluginDictionarySelectControl();
        private readonly MetaPluginDictionarySelectControl ucRegion = new MetaPluginDictionarySelectControl();

        public StoreForm()
        {
            DisableNextPrevButtons();
            Text = "Добавление склада интернет-магазина";
            ClientSize = new Size(560, 110);

            Controls.Add(new Label { Text = "Склад:", Location = new Point(12, 15), AutoSize = true });
            ucStore.PluginMnemocode = "STORE";
            ucStore.Location = new Point(99, 12);
            ucStore.Size = new Size(449, 20);
            Controls.Add(ucStore);

            Controls.Add(new Label { Text = "Регион:", Location = new Point(12, 41), AutoSize = true });
            ucRegion.PluginMnemocode = "REGIONS";
            ucRegion.Location = new Point(99, 38);
            ucRegion.Size = new Size(449, 20);
            Controls.Add(ucRegion);
        }

        protected override bool Save()
        {
            // An empty guid means nothing was picked. The store is checked first, so when both are
            // empty only the store message appears, and false keeps the form open.
            if (ucStore.Guid == Guid.Empty)
            {
                MessageBoxEx.Show("Не выбран склад");
                return false;
            }
            if (ucRegion.Guid == Guid.Empty)
            {
                MessageBoxEx.Show("Не выбран регион");
                return false;
            }
            // Runs only after both checks pass. The form keeps no state of its own; the two
            // selected guids are its whole input.
            new EShopDataManager().AddStore(ucStore.Guid, ucRegion.Guid);
            return true;
        }
    }
}

/*
 * Edits one price list in a dialog built on BaseForm. Object2Control copies a PRICE_LIST into the
 * controls, and Control2Object copies the edited values back. ValidateObject then checks the
 * copied object, and SetControlsState decides what may be edited. The type and store selectors are
 * filled with DataRowItem values and read back through their Guid and Id, so the type is keyed by
 * a Guid and the store by a numeric id. The items grid only shows the object's Items and never
 * writes to them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.PriceList.PriceList.BusinessObjects;

namespace ralraRex.PriceList.PriceList.Client
{
    /// <summary>
    /// Прайс-лист: тип, склад, формула расчёта и строки прайса (только просмотр). Тип и склад
    /// выбираются из справочников у нового прайс-листа; сохраняются они и формула; тип прайса и
    /// склад должны быть заданы.
    /// </summary>
    public class PriceListForm : BaseForm, IBaseFormMethods
    {
        private readonly MetaPluginDictionarySelectControl mpType;
        private readonly MetaPluginDictionarySelectControl mpStore;
        private readonly TextBox tbFormula;
        private readonly DataGridView gridItems;

        public PriceListForm()
        {
            ClientSize = new Size(760, 460);
            // Each selector is bound to its dictionary through PluginMnemocode; changing the
            // string changes which dictionary the selector offers.
            mpType = new MetaPluginDictionarySelectControl { Location = new Point(110, 12), Size = new Size(300, 21), PluginMnemocode = "PRICE_LIST_TYPE" };
            mpStore = new MetaPluginDictionarySelectControl { Location = new Point(110, 39), Size = new Size(300, 21), PluginMnemocode = "STORE" };
            tbFormula = new TextBox { Location = new Point(110, 66), Size = new Size(640, 21), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            gridItems = new DataGridView
            {
                Location = new Point(10, 95),
                Size = new Size(740, 320),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false
            };
            Controls.Add(new Label { Text = "Тип прайса:", AutoSize = true, Location = new Point(10, 15) });
            Controls.Add(new Label { Text = "Склад:", AutoSize = true, Location = new Point(10, 42) });
            Controls.Add(new Label { Text = "Формула:", AutoSize = true, Location = new Point(10, 69) });
            Controls.Add(mpType);
            Controls.Add(mpStore);
            Controls.Add(tbFormula);
            Controls.Add(gridItems);
        }

        public string DocumentType
        {
            get { return "Прайс-лист"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            PRICE_LIST priceList = (PRICE_LIST)editObject;
            // An empty Guid type or a zero store id means nothing is chosen yet, so the selector
            // is cleared rather than showing an item with blank text. The type goes into the
            // DataRowItem's Guid slot and the store into its numeric id slot, which matches how
            // Control2Object reads them back.
            mpType.SetValue(priceList.ID_PRICE_LIST_TYPE == Guid.Empty ? null : new DataRowItem(0, priceList.ID_PRICE_LIST_TYPE, null, priceList.PRICE_LIST_TYPE));
            mpStore.SetValue(priceList.ID_STORE == 0 ? null : new DataRowItem(priceList.ID_STORE, Guid.Empty, null, priceList.STORE));
            tbFormula.Text = priceList.FORMULA;
            // Resetting DataSource to null first forces a fresh binding, even when the same Items
            // instance is assigned again.
            gridItems.DataSource = null;
            gridItems.DataSource = priceList.Items;
        }

        public void Control2Object(IBusinessObject editObject)
        {
            PRICE_LIST priceList = (PRICE_LIST)editObject;
            // The formula is stored trimmed, so leading or trailing spaces typed by the user are
            // dropped.
            priceList.FORMULA = tbFormula.Text.Trim();
            priceList.ID_PRICE_LIST_TYPE = mpType.Guid;
            // The display names are copied from the selected items' Text together with the ids, so
            // the object carries both. With no selection the name becomes null.
            priceList.PRICE_LIST_TYPE = mpType.Value == null ? null : mpType.Value.Text;
            priceList.ID_STORE = mpStore.Id;
            priceList.STORE = mpStore.Value == null ? null : mpStore.Value.Text;
        }

        /// <summary>
        /// Тип и склад выбираются только у нового прайс-листа: у сохранённого по ним уже посчитаны
        /// строки.
        /// </summary>
        public void SetControlsState(bool canModify)
        {
            tbFormula.ReadOnly = !canModify;
            // Both selectors share one state: they can change only while the form is modifiable
            // and in Add mode. An existing price list therefore keeps its type and store while its
            // formula stays editable.
            mpType.Enabled = mpStore.Enabled = canModify && EditMode == EEditMode.Add;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            PRICE_LIST priceList = (PRICE_LIST)editObject;
            // Either missing value fails the whole check with one message. For example, a type
            // that is set with a store id of 0 still returns false.
            if (priceList.ID_PRICE_LIST_TYPE == Guid.Empty || priceList.ID_STORE == 0)
            {
                MessageBox.Show("Не заданы тип прайс-листа и склад.", "Прайс-лист", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
    }
}

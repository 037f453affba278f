using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.PriceList.PriceList.BusinessObjects;

namespace ralraRex.PriceList.PriceList.Client
{
    /// <summary>
    /// Прайс-лист: тип, склад, формула расчёта и строки прайса (только просмотр).
    /// Сохраняется формула; тип прайса и склад должны быть заданы.
    /// </summary>
    public class PriceListForm : BaseForm, IBaseFormMethods
    {
        private readonly TextBox tbType;
        private readonly TextBox tbStore;
        private readonly TextBox tbFormula;
        private readonly DataGridView gridItems;

        public PriceListForm()
        {
            ClientSize = new Size(760, 460);
            tbType = new TextBox { Location = new Point(110, 12), Size = new Size(300, 21), ReadOnly = true };
            tbStore = new TextBox { Location = new Point(110, 39), Size = new Size(300, 21), ReadOnly = true };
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
            Controls.Add(tbType);
            Controls.Add(tbStore);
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
            tbType.Text = priceList.PRICE_LIST_TYPE;
            tbStore.Text = priceList.STORE;
            tbFormula.Text = priceList.FORMULA;
            gridItems.DataSource = null;
            gridItems.DataSource = priceList.Items;
        }

        public void Control2Object(IBusinessObject editObject)
        {
            ((PRICE_LIST)editObject).FORMULA = tbFormula.Text.Trim();
        }

        public void SetControlsState(bool canModify)
        {
            tbFormula.ReadOnly = !canModify;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            PRICE_LIST priceList = (PRICE_LIST)editObject;
            if (priceList.ID_PRICE_LIST_TYPE == Guid.Empty || priceList.ID_STORE == 0)
            {
                MessageBox.Show("Не заданы тип прайс-листа и склад.", "Прайс-лист", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
    }
}

/*
 * Edit form for one online-shop region. Without Init it edits a fresh, empty projection; with Init
 * it loads an existing region and fills the fields. Save, the BaseForm override, checks the name,
 * copies trimmed text and the day counts into the projection, sends it as XML through the data
 * manager and keeps the returned id on the projection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.EShop.Data.Managers;
using ralraRex.EShop.Data.Models;
using ralraRex.MetaData.Core;

namespace ralraRex.EShop.Views
{
    /// <summary>
    /// Регион интернет-магазина: наименование, код, сроки доставки, резерв ниже себестоимости.
    /// Новый регион (без Init) сохраняется без идентификатора, существующий — со своим.
    /// </summary>
    public class RegionsItemForm : BaseForm
    {
        private readonly RegionDataManager _dataManager = new RegionDataManager();
        private RegionProjection _editObject = new RegionProjection();
        /// <summary>
        /// Passed to ToXml. Init and every successful save clear it, so after a new region is first
        /// saved with its returned id, later saves from the same form take the existing-region
        /// path.
        /// </summary>
        private bool _newRegion = true;

        private readonly TextBox tbName = new TextBox();
        private readonly TextBox tbMnemocode = new TextBox();
        /// <summary>
        /// The maximum is short.MaxValue because Save casts the value to short. The default minimum
        /// of 0 keeps day counts non-negative.
        /// </summary>
        private readonly NumericUpDown nudDaysInRegion = new NumericUpDown { Maximum = short.MaxValue };
        private readonly NumericUpDown nudDaysFromStore = new NumericUpDown { Maximum = short.MaxValue };
        private readonly CheckBox cbReserveBelowCost = new CheckBox { Text = "Резервировать ниже себестоимости", AutoSize = true };

        public RegionsItemForm()
        {
            DisableNextPrevButtons();
            Text = "Новый регион";
            ClientSize = new Size(460, 190);
            AddRow("Наименование:", tbName, 12);
            AddRow("Код:", tbMnemocode, 38);
            AddRow("Дней доставки в регионе:", nudDaysInRegion, 64);
            AddRow("Дней доставки со склада:", nudDaysFromStore, 90);
            cbReserveBelowCost.Location = new Point(180, 116);
            Controls.Add(cbReserveBelowCost);
        }

        /// <summary>
        /// Places the caption at x=12, three pixels lower than the control so the text lines up,
        /// and the control at x=180 with a fixed 268x20 size.
        /// </summary>
        private void AddRow(string caption, Control control, int top)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(12, top + 3), AutoSize = true });
            control.Location = new Point(180, top);
            control.Size = new Size(268, 20);
            Controls.Add(control);
        }

        public void Init(Guid idRegion)
        {
            _editObject = _dataManager.Load(idRegion);
            _newRegion = false;
            tbName.Text = _editObject.REGION_NAME;
            tbMnemocode.Text = _editObject.MNEMOCODE;
            // NumericUpDown.Value throws ArgumentOutOfRangeException for a value outside
            // 0..short.MaxValue, so a stored day count outside that range stops Init here.
            nudDaysInRegion.Value = _editObject.DELIVERY_DAYS_IN_REGION;
            nudDaysFromStore.Value = _editObject.DELIVERY_DAYS_FROM_STORE;
            cbReserveBelowCost.Checked = _editObject.IS_RESERVE_BELOW_COST;
            Text = String.Format("Редактирование региона: {0}", _editObject.REGION_NAME);
        }

        protected override bool Save()
        {
            // A blank or whitespace-only name stops the save and returns false, which keeps the
            // form open; the code may stay empty.
            if (string.IsNullOrWhiteSpace(tbName.Text))
            {
                MessageBoxEx.Show("Не заполнено наименование региона");
                return false;
            }
            _editObject.REGION_NAME = tbName.Text.Trim();
            _editObject.MNEMOCODE = tbMnemocode.Text.Trim();
            _editObject.DELIVERY_DAYS_IN_REGION = (short)nudDaysInRegion.Value;
            _editObject.DELIVERY_DAYS_FROM_STORE = (short)nudDaysFromStore.Value;
            _editObject.IS_RESERVE_BELOW_COST = cbReserveBelowCost.Checked;
            _editObject.ID_ESHOP_REGIONS_GLOBAL = _dataManager.Save(_editObject.ToXml(_newRegion));
            _newRegion = false;
            return true;
        }
    }
}

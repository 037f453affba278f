/*
 * Lists every pricing model except the one passed to Init and lets the user tick some; after OK,
 * SelectedModels returns the ticked ones. Init fills _descriptions and the CheckedListBox in step,
 * with one entry in each per model. Index i in the box therefore always describes
 * _descriptions[i], and SelectedModels relies on that pairing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Common.Params;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;

namespace ralraRex.Pricing.Client
{
    /// <summary>
    /// Выбор моделей ценообразования, которые будут заменены выбранной моделью: список всех
    /// остальных моделей с отметками; по OK SelectedModels содержит отмеченные.
    /// </summary>
    public class PricingModelManagementForm : Form
    {
        private readonly CheckedListBox _models = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        /// <summary>
        /// Kept parallel to the CheckedListBox items, so any change to one must be mirrored in the
        /// other.
        /// </summary>
        private readonly List<PricingModelDescription> _descriptions = new List<PricingModelDescription>();

        public PricingModelManagementForm()
        {
            Text = "Замена моделей ценообразования";
            Width = 500;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;

            // With right-to-left flow, Cancel, the first button added, ends up rightmost and OK
            // sits to its left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35, FlowDirection = FlowDirection.RightToLeft };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            // The OK button's DialogResult closes the form with OK without any extra handler.
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            Controls.Add(_models);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Загружает все модели, кроме модели modelId (она заменяет отмеченные).
        /// </summary>
        public void Init(long modelId)
        {
            // Both collections are cleared, so repeated calls do not accumulate entries.
            var bl = new PRICING_PRICING_MODEL_BL();
            _descriptions.Clear();
            _models.Items.Clear();
            foreach (PRICING_PRICING_MODEL model in bl.GetList(new ParamSet(), false).Cast<PRICING_PRICING_MODEL>())
            {
                // The model being kept is skipped, so it cannot be chosen to replace itself.
                if (model.ID_PRICING_PRICING_MODEL == modelId)
                {
                    continue;
                }
                _descriptions.Add(new PricingModelDescription
                {
                    ID_PRICING_PRICING_MODEL = model.ID_PRICING_PRICING_MODEL,
                    NAME = model.NAME,
                    DESCRIPTION = model.DESCRIPTION,
                    ADPRICEPERCENTDF = model.ADPRICE_PERCENT_DF,
                    ADPRICEPERCENTDFZHNVLS = model.ADPRICE_PERCENT_DF_ZHNVLS,
                    MAXADPICEPERCENTDF = model.MAX_ADPICE_PERCENT_DF,
                    MAXADPICEPERCENTDFZHNVLS = model.MAX_ADPICE_PERCENT_DF_ZHNVLS
                });
                _models.Items.Add(model.NAME);
            }
        }

        /// <summary>
        /// Отмеченные модели (Selected = true), в порядке списка.
        /// </summary>
        public List<PricingModelDescription> SelectedModels
        {
            get
            {
                for (int i = 0; i < _descriptions.Count; i++)
                {
                    // Each read writes the current check marks into Selected before filtering,
                    // keeping the flags in step with the box. For example, ticks on rows 0 and 2
                    // of three yield those two descriptions in that order.
                    _descriptions[i].Selected = _models.GetItemChecked(i);
                }
                return _descriptions.Where(d => d.Selected).ToList();
            }
        }
    }
}

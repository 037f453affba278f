/*
 * Read-only lookup control over the DELIVERY_POINTS plugin that limits the pick list to one
 * region. The caller sets IdEshopRegionsGlobal, and SelectEntity passes it as the
 * @ID_ESHOP_REGIONS_GLOBAL grid parameter. The picked row becomes Value, with its NAME column as
 * the display text.
 */
using System;
using ralraRex.CommonEx.Controls;
using ralraRex.EShop.Data.Models;
using ralraRex.MetaData.Client;

namespace ralraRex.EShop.Components
{
    public partial class DeliveryPointSelector : MetaPluginDictionarySelectControl
    {
        public DeliveryPointSelector()
        {
            InitializeComponent();
            ReadOnly = true;
        }

        public DeliveryPointProjection DeliveryPoint { get; set; }

        public override string PluginMnemocode
        {
            get { return "DELIVERY_POINTS"; }
        }

        public Guid IdEshopRegionsGlobal { get; set; }

        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            if (value != null && value.Row != null)
            {
                // A DBNull NAME is shown as an empty string instead of failing the cast.
                value.Text = value.Row.IsNull("NAME") ? String.Empty : (string)value.Row["NAME"];
            }
            return base.OnCancelValueChanging(value);
        }


        protected override void SelectEntity()
        {
            using (PluginFormView pluginForm = GetPluginForm())
            {
                if (!OnBeforePluginShow())
                {
                    // Leaving here still disposes the plugin form through the using block, and the
                    // next control is not focused.
                    return;
                }

                FocusRowByValue(pluginForm);
                pluginForm.Grid().SetParameterValue("@ID_ESHOP_REGIONS_GLOBAL", IdEshopRegionsGlobal);
                pluginForm.Show(ralraRex.MetaData.Core.ESelectMode.Pick);
                if (!pluginForm.SelectResult)
                    return;
                
                var grid = pluginForm.Grid();
                var dr = grid.SelectedRow();
                this.Value = MakeDataRowItem(grid, dr);

                OnValueChangedByUser(EventArgs.Empty);
            }

            if (this.CanSelectNextControlAfterSelectEntity && this.SelectNextControlAfterSelectEntity)
            {
                this.SelectNextControl();
            }
        }
    }
}

/*
 * Gives selection access to the tax type plugin grid. The base class keeps the selected id, and
 * TaxType loads the full object for that id through the business-logic provider.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Properties;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client
{
    public class TaxTypeSelectWrapper  : BaseWrapper
    {
        private const string pluginCode = "TAX_TYPE";
        public long IdTaxType
        {
            get { return SelectedMasterId; }
            set { SelectedMasterId = value; }
        }

        public TAX_TYPE TaxType
        {
            get
            {
                // Each read fetches the business-logic object and loads the record again.
                TAX_TYPE_BL bl = (TAX_TYPE_BL)BLProvider.Instance.GetBL(typeof(TAX_TYPE_BL));
                return (TAX_TYPE)bl.Load(this.IdTaxType);
            }
        }
        protected override string PluginCode { get { return pluginCode; } }

    }
}

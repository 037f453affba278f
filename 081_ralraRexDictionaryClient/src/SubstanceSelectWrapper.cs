/*
 * Gives selection access to the substance plugin grid. The base class keeps the selected id, and
 * Substance loads the full object for that id through the business-logic provider.
 */
using System.Collections.Generic;
using ralraRex.MetaData.Client;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.Common;
using ralraRex.Dictionary.Client.Properties;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using ralraRex.Controls.Windows;

namespace ralraRex.Dictionary.Client
{
    public class SubstanceSelectWrapper : BaseWrapper
    {
        private const string pluginCode = "SUBSTANCE";
        public long IdSubstance
        {
            get { return SelectedMasterId; }
            set { SelectedMasterId = value; }
        }

        public SUBSTANCE Substance
        {
            get
            {
                // Each read fetches the business-logic object and loads the record again.
                SUBSTANCE_BL bl = (SUBSTANCE_BL)BLProvider.Instance.GetBL(typeof(SUBSTANCE_BL));
                return (SUBSTANCE)bl.Load(this.IdSubstance);
            }
        }
        protected override string PluginCode { get { return pluginCode; } }
    }
}

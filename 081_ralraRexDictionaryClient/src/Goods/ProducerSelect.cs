/*
 * Producer picker bound to the fixed "PRODUCER" plugin mnemocode. Each row's display text gets the
 * producer's country appended when the row carries one.
 */
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Collections.Generic;

namespace ralraRex.Dictionary.Client.Goods
{
    public partial class ProducerSelect : MetaPluginDictionarySelectControl
    {
        public override string PluginMnemocode
        {
            get { return "PRODUCER"; }
            // Assignments are discarded, so the mnemocode can never change.
            set { }
        }

        protected override DataRowItem MakeDataRowItem(IGridController gridController, System.Data.DataRow row)
        {
            var item = base.MakeDataRowItem(gridController, row);

            if (item != null && row != null)
            {
                var countryName = Utils.GetString(row, "COUNTRY_NAME");
                // Example: text "Acme" with COUNTRY_NAME "Italy" becomes "Acme (Italy)". A null or
                // empty country leaves the text as the base class built it.
                if (!string.IsNullOrEmpty(countryName))
                {
                    item.Text = string.Format("{0} ({1})", item.Text, countryName);
                }
            }
            return item;
        }
    }
}

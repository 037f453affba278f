/*
 * Creates reference-book actions from a one-row PLUGIN table naming class and assembly. It checks
 * that without the module licence they report disabled and refuse to run.
 */
using System.Data;
using ralraRex.BusinessObjects;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.UnifiedReferenceBook.Tests
{
    /// <summary>
    /// The reference book's actions, created by the client's plug-in loader from their PLUGIN rows.
    /// </summary>
    public class EsActionsTests
    {
        private static IPluginGridAction Action(string className)
        {
            DataTable table = new DataTable("PLUGIN");
            foreach (string column in new[] { "ID_PLUGIN", "MNEMOCODE", "CLASS_NAME", "ASSEMBLY_NAME" })
                table.Columns.Add(column);
            // Class names are relative to the Actions namespace; ID_PLUGIN and MNEMOCODE are the
            // same for every action.
            table.Rows.Add(1, "ES_EF2", "ralraRex.UnifiedReferenceBook.Actions." + className, "ralraRex.UnifiedReferenceBook");
            return (IPluginGridAction)PluginLoader.Create(new PLUGIN(table.Rows[0]));
        }

        [Fact]
        public void CollapseAndExchangeActionsNeedTheModuleLicence()
        {
            IPluginGridAction collapse = Action("EsCollapseManualAction");
            Assert.False(collapse.IsEnabled(null, null));
            // Null arguments are enough because the LicenseException comes before they are used.
            Assert.Throws<LicenseException>(() => collapse.Execute(null, null));
            Assert.False(Action("ExchangeEs").IsEnabled(null, null));
            Assert.Throws<LicenseException>(() => Action("ImportEs").Execute(null, null));
        }
    }
}

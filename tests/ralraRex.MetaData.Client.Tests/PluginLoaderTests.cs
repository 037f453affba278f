/*
 * Checks PluginLoader, which creates plugin instances from PLUGIN rows naming a class and an
 * assembly. The tests build one-row PLUGIN tables and create a known grid action. They find a row
 * by mnemocode, and check that a missing class, a null class name, or a type that is neither
 * module nor form each raise InvalidOperationException.
 */
using System;
using System.Data;
using System.Reflection;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.MetaData.Client.Tests
{
    public class PluginLoaderTests
    {
        private static PLUGIN Row(string className, string assemblyName, string code = "GOS_CONTRACT_HEADER")
        {
            DataTable table = new DataTable("PLUGIN");
            // All columns are untyped, so the values added below are stored as strings.
            foreach (string column in new[] { "ID_PLUGIN", "NAME", "DESCRIPTION", "MNEMOCODE", "PLUGIN_GUID", "CLASS_NAME", "ASSEMBLY_NAME", "ID_PARAMETERS_SHEME", "ID_FOLDER" })
                table.Columns.Add(column);
            table.Rows.Add(1, "Госконтракт", null, code, Guid.NewGuid().ToString(), className, assemblyName, 0, 0);
            return new PLUGIN(table.Rows[0]);
        }

        [Fact]
        public void CreatesThePartClassFromTheAssemblyFileTheRowNames()
        {
            // The simple name of an assembly already loaded, so the row names an assembly that can
            // be found.
            string assembly = typeof(ralraRex.Contracts.Client.GosContract.Client.AllowEditGosContractHeader).Assembly.GetName().Name;
            PLUGIN plugin = Row("ralraRex.Contracts.Client.GosContract.Client.AllowEditGosContractHeader", assembly);

            object instance = PluginLoader.Create(plugin);

            Assert.Equal("ralraRex.Contracts.Client.GosContract.Client.AllowEditGosContractHeader", instance.GetType().FullName);
            Assert.True(((IPluginGridAction)instance).IsEnabled(null, null));
            // Find matches the mnemocode without regard to case: the lowercase code finds the
            // GOS_CONTRACT_HEADER row and skips OTHER.
            Assert.Same(plugin, PluginLoader.Find(new[] { Row("X", assembly, "OTHER"), plugin }, "gos_contract_header"));
        }

        [Fact]
        public void RowsThatCannotBeLoadedOrRunAreRefusedWithTheirCode()
        {
            string assembly = typeof(ralraRex.Contracts.Client.GosContract.Client.AllowEditGosContractHeader).Assembly.GetName().Name;

            var missing = Assert.Throws<InvalidOperationException>(() => PluginLoader.Create(Row("ralraRex.NoSuchPlugin", assembly)));
            // The error message carries the row's mnemocode.
            Assert.Contains("GOS_CONTRACT_HEADER", missing.Message);
            Assert.Throws<InvalidOperationException>(() => PluginLoader.Create(Row(null, assembly)));
            // A grid action is neither a module nor a form: the loader does not run it.
            Assert.Throws<InvalidOperationException>(() => PluginLoader.Run(Row("ralraRex.Contracts.Client.GosContract.Client.AllowEditGosContractHeader", assembly)));
        }
    }
}

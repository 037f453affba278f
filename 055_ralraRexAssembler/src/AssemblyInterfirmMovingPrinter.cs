/*
 * Prints an inter-firm moving document through the generic grid print action, prepared with the
 * given report code and run against the INTERFIRM_MOVING plugin's grid. Unlike the e-shop printer,
 * the row carries both the Guid and the long id. The plugin view is also used here without calling
 * Initialize first.
 */
using System;
using ralraRex.Assembler.Interfaces.Enums;
using ralraRex.Assembler.Interfaces.Models;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Extensions;
using ralraRex.MetaData.ExternReport;

namespace ralraRex.Assembler
{
    internal class AssemblyInterfirmMovingPrinter : IAssemblyDocumentPrinter
    {
        private const string PluginCode = "INTERFIRM_MOVING";

        public void Print(Guid idDocument, long idDocumentAsLong, string reportCode)
        {
            var plugin = new BasePluginGridActionPrint();
            plugin.Prepare(reportCode);

            var pluginFormView = AppManager.GetPluginView(PluginCode);

            // Both identifiers come from the caller's IDocumentForAssembly, one as a Guid and one
            // as a long.
            var o = new InterfirmMoving {ID_INTERFIRM_MOVING_GLOBAL = idDocument, ID_INTERFIRM_MOVING = idDocumentAsLong};
            var row = o.GetDataRow();

            plugin.Execute(pluginFormView.Grid(), row);
        }

        /// <summary>
        /// The shape of the row passed to the print action: one Guid property and one long
        /// property.
        /// </summary>
        private class InterfirmMoving
        {
            public Guid ID_INTERFIRM_MOVING_GLOBAL { get; set; }

            public long ID_INTERFIRM_MOVING { get; set; }
        }
    }
}

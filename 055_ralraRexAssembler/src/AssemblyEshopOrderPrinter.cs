/*
 * Prints an e-shop order by running the generic grid print action, prepared with the given report
 * code, against the ESHOP_ORDER plugin's grid. The order reaches the action as a DataRow built
 * from a one-property object holding only ID_ESHOP_ORDER. The long id argument is not used here.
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
	internal class AssemblyEshopOrderPrinter : IAssemblyDocumentPrinter
	{
		private const string PluginCode = "ESHOP_ORDER";

		public void Print(Guid idDocument, long idDocumentAsLong, string reportCode)
		{
			var plugin = new BasePluginGridActionPrint();
			plugin.Prepare(reportCode);

			PluginFormView pluginFormView = AppManager.GetPluginView(PluginCode);
			// The view is initialised with its own metadata before its grid is handed to the print
			// action.
			pluginFormView.Initialize(pluginFormView.MetaPlugin);

			var row = new EshopOrder{ID_ESHOP_ORDER = idDocument}.GetDataRow();

			plugin.Execute(pluginFormView.Grid(), row);
			pluginFormView.Grid();
		}

		/// <summary>
		/// Its only purpose is to give the row passed to the print action its shape.
		/// </summary>
		private class EshopOrder
		{
			public Guid ID_ESHOP_ORDER { get; set; }
		}
	}
}

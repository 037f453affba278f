/*
 * Grid action, enabled for any non-null row, that reprints the assembly sheet for the row's
 * document. It passes IdDocument and IdTable to AssemblyPrinter, which loads the document and
 * chooses the report. A new data manager and printer are built on every call, so the ASSEMBLER
 * option is read again each time.
 */
using System.Data;
using ralraRex.Assembler.Data.DataManagers;
using ralraRex.Assembler.Interfaces.Enums;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Assembler.Actions.Assembly
{
	public class PrintAssemblyForm : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
            var idDocument = Utils.GetGuid(row, "IdDocument");
            var dm = new AssemblerDataManager(new DataService_BL().ConnectionString);
            var printer = new AssemblyPrinter(dm);
            printer.Print(idDocument, (AssemblyDocumentsType)Utils.GetLong(row, "IdTable"));
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return row != null;
		}
	}
}

/*
 * Maps a document type to its printer. InterfirmMoving and EShop each get a new printer instance;
 * any other type throws ArgumentOutOfRangeException. Callers must therefore only pass these two
 * types.
 */
using System;
using ralraRex.Assembler.Interfaces;
using ralraRex.Assembler.Interfaces.Enums;
using ralraRex.Assembler.Interfaces.Models;

namespace ralraRex.Assembler
{
	internal class AssemblyDocumentPrinterFactory
	{
		internal IAssemblyDocumentPrinter CreateDocumentPrinter(AssemblyDocumentsType type)
		{
			switch (type)
			{
				case AssemblyDocumentsType.InterfirmMoving:
					return new AssemblyInterfirmMovingPrinter();
					
				case AssemblyDocumentsType.EShop:
					return new AssemblyEshopOrderPrinter();

				default:
					throw new ArgumentOutOfRangeException("type", type, null);
			}
		}
	}
}

/*
 * Prints the assembly sheet for a document in three steps. The ASSEMBLER system option holds JSON
 * that maps each AssemblyDocumentsType to a setting value. That value is resolved to a report code
 * through the data manager. The type-specific printer from AssemblyDocumentPrinterFactory then
 * prints the document with that code. A missing piece of configuration at the option or report
 * step shows a message and stops without printing.
 */
using System;
using System.Collections.Generic;
using ralraRex.Assembler.Interfaces;
using ralraRex.Assembler.Interfaces.DataManagers;
using ralraRex.Assembler.Interfaces.Enums;
using ralraRex.Assembler.Interfaces.Models;
using ralraRex.CommonEx;
using ralraRex.MetaData.ExternReport;
using ralraRex.MetaData.Core;
using Newtonsoft.Json;

namespace ralraRex.Assembler
{
	internal class AssemblyPrinter
	{
		private readonly IAssemblerDataManager _dataManager;

		/// <summary>
		/// Stays null when the option cannot be turned into a map. Print then returns silently,
		/// because the constructor has already shown the error.
		/// </summary>
		private readonly Dictionary<AssemblyDocumentsType, string> _settings;

		public AssemblyPrinter(IAssemblerDataManager dataManager)
		{
			_dataManager = dataManager;

			try
			{
				string jsonSettings = SysOption.GetValue("ASSEMBLER");
				_settings = JsonConvert.DeserializeObject<Dictionary<AssemblyDocumentsType, string>>(jsonSettings);

				// A null result is thrown into the catch below so it gets the same message. Other
				// exception types are not caught here.
				if (_settings == null)
					throw new NullReferenceException();

			}
			catch (NullReferenceException)
			{
				MessageBoxEx.ShowErr("Не настроена системная константа \"Сборка товара по документам\".");
			}
		}

		internal void Print(Guid idDocument, AssemblyDocumentsType type)
		{
			Print(_dataManager.GetDocument(idDocument, type));
		}

		internal void Print(IDocumentForAssembly document)
		{
			if (_settings == null)
				return;

			string assemblerSetting;
			// For a type missing from the map, TryGetValue leaves the string null, which is
			// handled just below.
			_settings.TryGetValue(document.DocumentType, out assemblerSetting);

			if (assemblerSetting == null)
			{
				MessageBoxEx.ShowExc("Не настроена системная константа \"Сборка товара по документам\".");
				return;
			}

			// The setting value is looked up as a report; a null or empty code means no report was
			// found, and the message shows the setting value.
			string reportCode = _dataManager.GetReportName(assemblerSetting);

			if (String.IsNullOrEmpty(reportCode))
			{
                MessageBoxEx.ShowExc(string.Format("Невозможно найти отчет (id {0}).",assemblerSetting));
				return;
			}

			// Печать
			var documentPrinterFactory = new AssemblyDocumentPrinterFactory();

			// Throws for any type other than InterfirmMoving and EShop.
			IAssemblyDocumentPrinter documentPrinter = documentPrinterFactory.CreateDocumentPrinter(document.DocumentType);
			documentPrinter.Print(document.IdDocument, document.IdDocumentAsLong, reportCode);
		}
	}
}

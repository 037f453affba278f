/*
 * Grid action for a row that is waiting for assembly and has no assembler yet. It checks the
 * underlying e-shop order, then asks the user to pick an assembler in a modal form. If that form
 * closes with OK, it builds the document for the chosen assembler, prints its assembly sheet and
 * refreshes the grid. Execute stores the controller and row in fields because the FormClosed
 * handler reads them later, after the dialog returns.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.Assembler.Data.DataManagers;
using ralraRex.Assembler.Interfaces;
using ralraRex.Assembler.Interfaces.DataManagers;
using ralraRex.Assembler.Interfaces.Enums;
using ralraRex.Assembler.Validators;
using ralraRex.Assembler.Views;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Assembler.Actions.Assembly
{
    public class AssemblyCurrent : IPluginGridAction
    {
        private readonly IAssemblerDataManager _dm;
        private readonly EShopOrderToAssembledPreValidator _actionValidator;
        private IGridController _controller;
        private DataRow _row;

        public AssemblyCurrent()
        {
            _dm = new AssemblerDataManager(new DataService_BL().ConnectionString);
            _actionValidator = new EShopOrderToAssembledPreValidator();
        }

        /// <summary>
        /// Runs when the assembler dialog closes and reads the row and controller that Execute
        /// stored.
        /// </summary>
        private void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            var form = (SetAssemblerForm) sender;

            // Cancelling the dialog, or having no controller, leaves the document alone and skips
            // printing.
            if (form.DialogResult == DialogResult.OK && _controller != null)
            {
                var idDocument = Utils.GetGuid(_row, "IdDocument");
                // IdTable is cast straight to the enum, so its value must match an
                // AssemblyDocumentsType member.
                var docType = (AssemblyDocumentsType) Utils.GetLong(_row, "IdTable");
                // The returned document is what the printer uses to pick its report and
                // type-specific printer.
                var document = _dm.AssemblyDocument(idDocument, docType, form.IdAssembler);
                var printer = new AssemblyPrinter(_dm);
                printer.Print(document);
                _controller.RefreshData();
            }
        }

        private Guid GetIdEShopOrder()
        {
            return Utils.GetGuid(_row, "ID_ESHOP_ORDER");
        }

        private Guid GetIdContractorGlobal()
        {
            return Utils.GetGuid(_row, "ID_CONTRACTOR_GLOBAL");
        }

        private int GetIdTable()
        {
            return (int) Utils.GetLong(_row, "IdTable");
        }

        public void Execute(IGridController gridController, DataRow row)
        {
            _controller = gridController;
            _row = row;

            // On failure the validator has already shown a message or asked the user. Refreshing
            // the grid then shows the row's current state, and no dialog opens.
            if (!_actionValidator.Validate(GetIdEShopOrder(), GetIdContractorGlobal(), GetIdTable()))
            {
                gridController.RefreshData();
                return;
            }

            var documentForm = new SetAssemblerForm(_dm);
            // Subscribed before ShowDialog so that the handler runs once the modal form closes.
            documentForm.FormClosed += form_FormClosed;
            documentForm.ShowDialog();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // The action is enabled only when AssemblerName is empty and Status equals ToAssembly.
            return row != null && String.IsNullOrEmpty(Utils.GetString(row, "AssemblerName")) &&
                   (short) Utils.GetLong(row, "Status") == (short) AssemblyStatus.ToAssembly;
        }
    }
}

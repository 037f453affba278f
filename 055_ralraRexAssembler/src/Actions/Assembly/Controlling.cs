/*
 * Grid action for rows waiting for control. It first checks that the current user is linked to an
 * employee and that the assembly still has ToControl status. It then opens a modal ControllingForm
 * with the document title, its items, that employee and the shared data manager, owned by the
 * plugin form's top-level control. If the form closes with OK, only the current row is refreshed;
 * a failed check refreshes the whole grid instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Assembler.Data.DataManagers;
using ralraRex.Assembler.Interfaces;
using ralraRex.Assembler.Interfaces.Enums;
using ralraRex.Assembler.Interfaces.Models;
using ralraRex.Assembler.Validators;
using ralraRex.Assembler.Views;
using ralraRex.Employee.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Assembler.Actions.Assembly
{
	public class Controlling : IPluginGridAction
	{
		private IGridController _controller;
		private ControllingPreActionValidator _preActionValidator;

		private AssemblerDataManager _assemblyDm;
        /// <summary>
        /// Filled through the validator's out parameter on each Execute; its ID_EMPLOYEE is passed
        /// on to the form.
        /// </summary>
        private EMPLOYEE employee;

        public Controlling()
        {
            _assemblyDm = new AssemblerDataManager(new DataService_BL().ConnectionString);
            _preActionValidator = new ControllingPreActionValidator(_assemblyDm);
        }

		public void Execute(IGridController gridController, DataRow row)
		{
            _controller = gridController;

            // The status is checked again from the database here, so a row whose status changed
            // after the grid loaded is rejected.
            if (!_preActionValidator.Validate(gridController, row, out employee))
            {
                _controller.RefreshData();
                return;
            }

			// передаем в форму название и данные для сборки
			string documentName = String.Format("{0} №{1}", Utils.GetString(row, "DocType"), Utils.GetString(row, "Name"));

			var idDocument = Utils.GetGuid(row, "IdDocument");
			var idTable = (AssemblyDocumentsType) Utils.GetLong(row, "IdTable");
			var idEmployee = employee.ID_EMPLOYEE;
			// Items are loaded into a list before the form opens, and the form works on that list.
			List<IAssemblyDocumentItem> items = _assemblyDm.GetDocumentItems(idDocument, idTable).ToList();
			// PluginForm is cast with as, so it must be a Form; otherwise reading TopLevelControl
			// throws.
			Control topLevelControl = (_controller.PluginForm as Form).TopLevelControl;
			var f = new ControllingForm(documentName, idDocument, idTable, idEmployee, items, _assemblyDm);
			f.FormClosed += form_FormClosed;
			f.ShowDialogEx(topLevelControl);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return row != null && (short)Utils.GetLong(row, "Status") == (short)AssemblyStatus.ToControl;
		}

        void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            var form = (ControllingForm) sender;

            if (form.DialogResult == DialogResult.OK && _controller != null)
            {
                // RowGuid is read when the form closes, so the row refreshed is the one selected
                // at that moment.
                _controller.RefreshRow(_controller.RowGuid());
            }
        }
	}
}

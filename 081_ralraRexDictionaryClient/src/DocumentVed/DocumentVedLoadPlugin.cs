/*
 * Grid action that opens the journal form for a row's DOC_TYPE, narrows its period to the
 * document's date and, once the form is shown, selects the same document and raises RowSelected
 * with the form as sender. The row supplies DOC_TYPE, ID_GLOBAL, ID_LOCAL and DOC_DATE. The Shown
 * handler is attached before the form is registered and shown, so selection runs only after the
 * form is displayed. Subscribers such as DocumentVedLoadDocument use the sender to reach the
 * selected row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.DocumentVed
{
    public class DocumentVedLoadPlugin : IPluginGridAction
    {
        public event EventHandler RowSelected;

        protected virtual void OnRowSelected(object sender, EventArgs empty)
        {
            if (RowSelected != null)
            {
                RowSelected(sender, empty);
            }
        }

        #region IPluginGridAction Members
        public void Execute(IGridController grid, DataRow row)
        {
            string docType = row.GetString("DOC_TYPE");
            Guid idGlobal = row.GetGuid("ID_GLOBAL");
            long idLocal = row.GetLong("ID_LOCAL");

            DateTime docDate = row.GetDate("DOC_DATE");

            PluginFormView form = AppManager.GetPluginView(docType);
          

            // Setting both ends of the period to the document date limits the journal to that
            // single day, and this is skipped when the form has no period control.
            UCSmartPeriod period = DocumentVedImport.GetPeriodControl(form);
            if (period != null)
            {
                period.DateFrom = docDate;
                period.DateTo = docDate;
            }

            form.Shown += (param0, param1) =>
            {
                ((GridController)form.Grid(0)).SelectRowByGuid(idGlobal);
                // The GUID match is checked first; if it misses and ID_LOCAL is nonzero, a trace
                // message naming the journal's Mnemocode is written and the local id is tried, and
                // the event is raised only if that selection matches.
                if (form.Grid(0).RowGuid(form.Grid(0).SelectedRow()) == idGlobal)
                {
                    OnRowSelected(form, EventArgs.Empty);
                }
                else if (form.Grid(0).RowGuid(form.Grid(0).SelectedRow()) != idGlobal && idLocal != 0)
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("Вожножно не настроено поле RowGuid в журнале {0}\r\nСообщите разработчикам.", form.MetaPlugin.Mnemocode));
                    ((GridController)form.Grid(0)).SelectRowById(idLocal);
                    if (form.Grid(0).RowId(form.Grid(0).SelectedRow()) == idLocal)
                    {
                        OnRowSelected(form, EventArgs.Empty);
                    }
                }
            };
            AppManager.RegisterForm(form, "");
            form.Show();
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            return grid != null && row != null;
        }
        #endregion
    }
}

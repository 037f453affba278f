/*
 * Builds a read-only tab page that shows documents whose checksums are compared and lets the user
 * act on the current row. CustomLoad adds two context-menu items, hides the SELECTED column,
 * colours mismatched rows and hooks the row-change and double-click events. Moving the current row
 * raises CurrentChanged with CreateForm false. Double-click or "Показать различия" raises it with
 * CreateForm true, so a listener can update an existing form or open a new one. "Перейти к
 * документу" opens the document's own plugin view on that document's date and selects it there.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.Client.DocumentVed;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ReplicationShared.Exchangers.DbRevision;
using System.Drawing;

namespace ralraRex.DbRevision.Client
{
    class GridTabPageView : GridTabPage
    {
        ToolStripMenuItem tsmiGoto;
        ToolStripMenuItem tsmiShowDiff;

        #region Properties

        public event ShowFormEventHandler CurrentChanged
        {
            // The explicit accessors store subscribers in currentChangedHandler, which
            // RaiseCurrentChanged invokes.
            add { currentChangedHandler = (ShowFormEventHandler)Delegate.Combine(currentChangedHandler, value); }
            remove { currentChangedHandler = (ShowFormEventHandler)Delegate.Remove(currentChangedHandler, value); }
        }
        #endregion

        #region Constructors

        public GridTabPageView() { }
        public GridTabPageView(string doc_type) : base(doc_type) { }

        #endregion

        #region Methods

        protected override void CustomLoad()
        {
            tsmiGoto = new ToolStripMenuItem("Перейти к документу", null, new EventHandler(OnGotoDoc));
            tsmiShowDiff = new ToolStripMenuItem("Показать различия", null, new EventHandler(OnShowDiff));

            grid.ContextMenuGrid.Items.Add(tsmiGoto);
            grid.ContextMenuGrid.Items.Add(tsmiShowDiff);

            grid.DataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(OnDataGridViewCellFormatting);
            grid.BindingSource.CurrentChanged += new EventHandler(OnCurrentChanged);
            
            DataGridViewColumn selected = grid.GetColumn("SELECTED");
            if (selected != null)
            {
                selected.Visible = false;
            }

            grid.DataGridView.DoubleClick += new EventHandler(OnDoubleClick);
        }

        void OnDoubleClick(Object sender, EventArgs e)
        {
            RaiseCurrentChanged(this, true);
        }

        /// <summary>
        /// The code reads the row's item for every cell, so all cells in a mismatched row are
        /// coloured.
        /// </summary>
        void OnDataGridViewCellFormatting(Object sender, DataGridViewCellFormattingEventArgs e)
        {
            DOC_CHECKSUM_DOC item = Grid.BindingSource[e.RowIndex] as DOC_CHECKSUM_DOC;
            if ((Object)item != null)
            {
                // The hex strings are compared exactly. For example, a local hash that differs
                // from the remote one in any character turns the row red.
                if (item.CHECKSUM_HEX != item.CHECKSUM_REMOTE_HEX)
                {
                    // A red selection background with white text keeps a mismatched row marked
                    // even while it is selected.
                    e.CellStyle.SelectionBackColor = e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.White;
                }
            }
        }

        ShowFormEventHandler currentChangedHandler;

        /// <summary>
        /// Открыть форму, в которой выбран документ
        /// </summary>
        public void OnGotoDoc(Object sender, EventArgs e)
        {
            DOC_CHECKSUM_DOC doc = Grid.BindingSource.Current as DOC_CHECKSUM_DOC;
            if ((Object)doc == null)
            {
                return;
            }
            // Rows with no document name are skipped, because there is no document to open.
            if (String.IsNullOrEmpty(doc.DOCUMENT_NAME))
            {
                return;
            }
 
            PluginFormView form = AppManager.GetPluginView(doc.PLUGIN_MNEMOCODE);
            UCSmartPeriod period = DocumentVedImport.GetPeriodControl(form);
            // Setting both period bounds to the document date narrows the view to that one day, so
            // the target row is among the loaded rows.
            if ((Object)period != null)
            {
                period.DateFrom = doc.DOC_DATE;
                period.DateTo = doc.DOC_DATE;
            }
            
            // Selection waits until Shown because the view's grid is filled only once the form is
            // displayed. The lambda captures doc, so it selects the row that was current when the
            // menu item was clicked.
            form.Shown += new EventHandler(
                (Object param0, EventArgs param1) => 
                {
                    (form.Grid(0) as GridController).SelectRowByGuid(doc.ID_DOCUMENT);
                }
            );
            
            AppManager.RegisterForm(form, "");
            form.Show();
        }

        void OnCurrentChanged(Object sender, EventArgs e)
        {
            RaiseCurrentChanged(this, false);
        }


        /// <summary>
        /// Nothing happens when there are no subscribers.
        /// </summary>
        void RaiseCurrentChanged(Object sender, bool createForm)
        {
            if (currentChangedHandler != null)
            {
                currentChangedHandler(sender, new ShowFormEventArgs(createForm));
            }
        }

        /// <summary>
        /// При выборе пункта меню "Различия" в гриде показывается форма с информацией
        /// о различиях в документах.
        /// </summary>
        public void OnShowDiff(Object sender, EventArgs e)
        {
            RaiseCurrentChanged(this, true);
        }
        #endregion
    }
}

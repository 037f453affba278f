/*
 * Shows a document's current state and event history, loaded in the background once the form
 * opens. ShowDialog(Guid, int) stores the document id and the state the caller already knows.
 * OnLoad then starts a task that calls GetSbisDocumentInfo off the UI thread. The result or the
 * error comes back to the UI thread through Invoke, into SetDocumentInfo or SetException. If the
 * fetched state id differs from the stored one, the new state is written back through
 * UpdateSbisDocumentState.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;

namespace ralraRex.Sbis
{
    public partial class DocumentInfoForm : Form
    {
        private delegate void OnSetDocumentInfo(SbisDocumentInfo docInfo);
        private delegate void OnException(Exception ex);

        private Guid _docId;
        private int _documentStateId;

        private SbisBl _bl = new SbisBl();

        public DocumentInfoForm()
        {
            InitializeComponent();

            // The grid is display-only; its rows come from the loaded events list.
            gridEvents.ReadOnly = true;
            gridEvents.AllowUserToAddRows = false;
            gridEvents.AllowUserToDeleteRows = false;
        }

        /// <summary>
        /// Use this overload rather than the parameterless ShowDialog, because the background load
        /// started in OnLoad reads the two fields it sets.
        /// </summary>
        public DialogResult ShowDialog(Guid documentId, int documentStateId)
        {
            _docId = documentId;
            _documentStateId = documentStateId;

            return this.ShowDialog();
        }

        private void SetDocumentInfo(SbisDocumentInfo docInfo)
        {
            // This method is called from the worker task, so it re-enters itself on the UI thread
            // through Invoke, and the worker waits until it returns.
            if (this.InvokeRequired)
            {
                this.Invoke(new OnSetDocumentInfo(SetDocumentInfo), new object[] { docInfo });
                return;
            }

            lbCurrDocStatus.ForeColor = Color.DarkGreen;
            lbCurrDocStatus.Text = docInfo.DocumentStateTitle;
            
            gridEvents.DataSource = docInfo.Events;

            // Only a changed state is saved; if saving fails, the error is shown and the displayed
            // info stays in place.
            if (docInfo.DocumentStateId != _documentStateId)
            {
                try
                {
                    _bl.UpdateSbisDocumentState(_docId, docInfo.DocumentStateId, docInfo.DocumentStateTitle);
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message, "Обновление статуса документа в БД",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void SetException(Exception ex)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new OnException(SetException), new object[] { ex });
                return;
            }

            lbCurrDocStatus.ForeColor = Color.Red;
            lbCurrDocStatus.Text = ex.Message;
        }

        private void DoWork()
        {
            try
            {
                var docInfo = _bl.GetSbisDocumentInfo(_docId);
                this.SetDocumentInfo(docInfo);
            }
            catch (Exception exp)
            {
                // A load failure, or any other exception raised by SetDocumentInfo, ends up as red
                // text in the status label.
                this.SetException(exp);
            }
        }

        private void BeginTask()
        {
            var task = new Task(this.DoWork);
            task.Start();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.BeginTask();
        }
    }
}

/*
 * Copies the settings of an AUTO_REQUEST object to the form's controls and back, and checks them
 * before they are accepted. Object2Control fills the controls from the object, SetControlsState
 * enables each option only when the options it depends on are checked, and Control2Object writes
 * the values back, dropping the checks of disabled boxes. ValidateObject then checks the written
 * object, and each checkbox change calls SetControlsState.
 */
using System;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Request.Summary.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.Request.Calculation.Client;
using ralraRex.CommonEx.Controls;

namespace ralraRex.Request.Summary.Client
{
    /// <summary>
    /// класс формы параметров автозаказа
    /// </summary>
    public partial class AutoRequestForm : BaseForm, IBaseFormMethods
    {
        /// <summary>
        /// представляет форму параметров автозаказа
        /// </summary>
        public AutoRequestForm()
        {
            InitializeComponent();
            // убираем кнопку сохранения
            bSave.Visible = false;
        }

        #region IBaseFormMethods Members


        public void Object2Control(IBusinessObject editObject)
        {
            // The cast throws InvalidCastException if the edited object is not an AUTO_REQUEST.
            AUTO_REQUEST ar = (AUTO_REQUEST)editObject;
            chkNewRequest.Checked = ar.NEW_REQUEST;
            chkNewRequestSummary.Checked = ar.NEW_REQUEST_SUMMARY;
            chkExportRequestSummary.Checked = ar.EXPORT_REQUEST_SUMMARY;
            beStore.LoadByStoreId(ar.ID_STORE);
            // The checkbox shows the inverse of IS_CENTRALIZED, and Control2Object inverts it
            // back.
            chkUseRequestStores.Checked = !ar.IS_CENTRALIZED;
            mpdscExportRequestAccessPoint.Code = ar.ACCESS_POINT;
            chbGroup.Checked = ar.IS_GROUP;
            // Clearing first means loading the object a second time does not duplicate the
            // templates.
            mpsTemplates.Clear();
            foreach (DataRowItem dri in ar.Templates)
            {
                mpsTemplates.Items.Add(dri);
            }
            dicPeriods.Object2Control(ar.Periods);
        }


        public void SetControlsState(bool canModify)
        {
            chkNewRequest.Enabled = chbGroup.Enabled = canModify;
            // The options form a chain: the summary needs new requests; the store, the request
            // stores and the export need both; the access point needs all three. Example: with
            // canModify true, new requests checked and the summary unchecked, only the
            // new-request, summary and grouping controls are enabled.
            chkNewRequestSummary.Enabled = chkNewRequest.Checked ? canModify : false;
            beStore.Enabled = (chkNewRequest.Checked && chkNewRequestSummary.Checked) ? canModify : false;
            chkUseRequestStores.Enabled = (chkNewRequest.Checked && chkNewRequestSummary.Checked) ? canModify : false;
            chkExportRequestSummary.Enabled = (chkNewRequest.Checked && chkNewRequestSummary.Checked) ? canModify : false;
            mpdscExportRequestAccessPoint.Enabled = (chkNewRequest.Checked && chkNewRequestSummary.Checked && chkExportRequestSummary.Checked) ? canModify : false;
        }

        public void Control2Object(IBusinessObject editObject)
        {
            AUTO_REQUEST ar = (AUTO_REQUEST)editObject;
            // A box that is checked but disabled counts as false. For example, if the summary box
            // is checked but new requests are unchecked, NEW_REQUEST_SUMMARY becomes false.
            ar.NEW_REQUEST = chkNewRequest.Enabled && chkNewRequest.Checked;
            ar.NEW_REQUEST_SUMMARY = chkNewRequestSummary.Enabled && chkNewRequestSummary.Checked;
            ar.EXPORT_REQUEST_SUMMARY = chkExportRequestSummary.Enabled && chkExportRequestSummary.Checked;
            // 0 stands for no store chosen, which ValidateObject rejects when a summary is
            // requested.
            ar.ID_STORE = beStore.Store == null ? 0 : beStore.Store.Id;
            ar.ID_CONTRACTOR = beStore.Contractor == null ? 0 : beStore.Contractor.Id;
            ar.ACCESS_POINT = mpdscExportRequestAccessPoint.Code;
            ar.IS_CENTRALIZED = !chkUseRequestStores.Checked;
            ar.IS_GROUP = chbGroup.Checked;
            dicPeriods.Control2Object(ar.Periods);
            // The object's template list is replaced as a whole by the control's items.
            ar.Templates.Clear();
            foreach (DataRowItem dri in mpsTemplates.Items)
            {
                ar.Templates.Add(dri);
            }
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            AUTO_REQUEST ar = (AUTO_REQUEST)editObject;
            // The checks run in order, so only the first failing rule shows its message.
            if (ar.NEW_REQUEST_SUMMARY && ar.ID_STORE == 0)
            {
                return ShowError("Необходимо задать склад сводной заявки");
            }
            else if (ar.EXPORT_REQUEST_SUMMARY && string.IsNullOrEmpty(ar.ACCESS_POINT))
            {
                return ShowError("Необходимо задать точку доступа для экспорта");
            }
            return true;
        }

        private bool ShowError(string s)
        {
            // Returning false lets the callers return the result of ShowError directly as a failed
            // validation.
            MessageBox.Show(s, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
        #endregion

        #region IBaseFormMethods Members


        public string DocumentType
        {
            get { return "Автозаказ"; }
        }

        #endregion

        /// <summary>
        /// Every option change goes through SetControlsState, so the enabled state follows the
        /// checkboxes.
        /// </summary>
        private void chkNewRequest_CheckedChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        private void chkNewRequestSummary_CheckedChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        private void chkExportRequestSummary_CheckedChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }
    }
}

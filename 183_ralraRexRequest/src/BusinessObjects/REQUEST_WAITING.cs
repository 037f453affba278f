/*
 * Plain settable fields for a date range, a day count, a selection code, an AP_MNEMOCODE value and
 * a list of REQUEST_ITEM_WAITING rows, with Selection as a typed view over the stored code and
 * fixed IBusinessObject identity values.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.Request.BusinessObjects
{
    public class REQUEST_WAITING : ralraRex.CommonEx.Base.ObjectController.IBusinessObject
    {
        #region variables
        private DateTime date_from;
        private DateTime date_to;
        private long days;
        private string waiting_selection_code;
        private string ap_mnemocode;
        /// <summary>
        /// Created with the object and exposed only by a getter, so callers add to this same list.
        /// </summary>
        private List<REQUEST_ITEM_WAITING> items = new List<REQUEST_ITEM_WAITING>();
        #endregion
        #region properties

        public DateTime DATE_FROM {
            set { date_from = value; }
            get { return date_from; }
        }
        public DateTime DATE_TO
        {
            set { date_to = value; }
            get { return date_to; }
        }
        public long DAYS
        {
            set { days = value; }
            get { return days; }
        }
        public string AP_MNEMOCODE {
            set { ap_mnemocode = value; }
            get { return ap_mnemocode; }
        }
        /// <summary>
        /// Backed by WAITING_SELECTION_CODE: the setter stores value.ToString() there and the
        /// getter maps that code back through RequestWaitingSelectionDescription.
        /// </summary>
        public ralraRex.Request.BusinessObjects.RequestWaitingSelection Selection
        {
            set { WAITING_SELECTION_CODE = value.ToString(); }
            get { return RequestWaitingSelectionDescription.GetRequestWaitingSelection(WAITING_SELECTION_CODE); }
        }
        public string WAITING_SELECTION_CODE
        {
            set { waiting_selection_code = value; }
            get { return waiting_selection_code; }
        }
        public List<BusinessObjects.REQUEST_ITEM_WAITING> Items
        {
            get { return items; }
        }
        #endregion

        #region IBusinessObject Members

        /// <summary>
        /// Every instance reports Guid.Empty, RowId 1 and an empty RowText, so these members cannot
        /// tell two instances apart.
        /// </summary>
        public Guid RowGuid
        {
            get { return Guid.Empty; }
        }

        public long RowId
        {
            get { return 1; }
        }

        public string RowText
        {
            get { return string.Empty; }
        }

        #endregion
    }
}

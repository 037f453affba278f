/*
 * Revaluation request business object. It holds header fields mapped to data columns (some also to
 * XML), a validatable item list and a recipient list. It also maps the stored integer TYPE to the
 * RevaluationRequestType enum.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects
{
    public class RevaluationRequest: IBusinessObject
    {
        /// <summary>
        /// Both lists are created here and exposed only by reference, so callers fill them in place
        /// instead of replacing them.
        /// </summary>
        public RevaluationRequest()
        {
            _items = new ValidatableList<RevaluationRequestItem>(OnValidateItem);
            _recipients = new List<DataRowItem>();
        }

        private readonly ValidatableList<RevaluationRequestItem> _items;
        private readonly List<DataRowItem> _recipients;

        #region IBusinessObject Members

        /// <summary>
        /// There is no row guid: identity is the integer request id, and the document number serves
        /// as display text.
        /// </summary>
        public Guid RowGuid { get { return System.Guid.Empty; } }
        public Int64 RowId { get { return ID_REVALUATION_REQUEST; } }
        public String RowText { get { return this.DocNum; } }

        #endregion

        #region Data properties

        [DataProperty("ID_REVALUATION_REQUEST")]
        public int ID_REVALUATION_REQUEST { get; set; }

        [DataProperty("DOC_NUM")]
        public string DocNum { get; set; }

        [DataProperty("DOC_DATE"), XmlProperty("DOC_DATE")]
        public DateTime DocDate { get; set; }

        [DataProperty("AP_CODE"), XmlProperty("AP_CODE")]
        public string AP_CODE { get; set; }

        [DataProperty("ID_PRICING_PRICING_MODEL_GLOBAL"), XmlProperty("ID_PRICING_PRICING_MODEL_GLOBAL")]
        public Guid ID_PRICING_PRICING_MODEL_GLOBAL { get; set; }

        [DataProperty("DOC_STATE")]
        public string DocState { get; set; }

        [DataProperty("COMMENT"), XmlProperty("COMMENT")]
        public string Comment { get; set; }

        [DataProperty("TYPE"), XmlProperty("TYPE")]
        public int Type 
        { 
            get { return (int)this.RequestType; }
            // The setter scans every enum value for one whose integer equals the incoming value.
            // Any unmatched code becomes Unknown rather than an undefined enum value.
            set 
            {
                foreach (RevaluationRequestType rrt in Enum.GetValues(typeof(RevaluationRequestType)))
                {
                    var val = (int)rrt;
                    if (val == value)
                    {
                        this.RequestType = rrt;
                        return;
                    }
                }
                this.RequestType = RevaluationRequestType.Unknown;
            }
        }

        public RevaluationRequestType RequestType { get; set; }

        [XmlProperty("ITEM")]
        public ValidatableList<RevaluationRequestItem> Items { get { return _items; } }

        [XmlProperty("RECIPIENT")]
        public List<DataRowItem> Recipients { get { return _recipients; } }

        [DataProperty("AUTO"), XmlProperty("AUTO")]
        public bool? Auto { get; set; }

        #endregion

        #region Validation

        /// <summary>
        /// Public delegate field rather than an event; whoever assigns it receives item validation
        /// raised by the list, with this request as sender.
        /// </summary>
        public ValidationHandler ValidateItem;

        /// <summary>
        /// Hooked to the item list in the constructor; it does nothing while no handler is
        /// assigned.
        /// </summary>
        private void OnValidateItem(object sender, ValidationArgs e)
        {
            if (ValidateItem != null)
                ValidateItem(this, e);
        }
        #endregion
    }
}

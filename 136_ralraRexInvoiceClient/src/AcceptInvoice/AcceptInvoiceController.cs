/*
 * Drives the accept-invoice edit screen. Load builds a fresh ACCEPT_INVOICE and wires its
 * validation to ValidateItem. Save passes the edited object to the ACCEPT_INVOICE_BL instance, and
 * LoadItems fetches items for a box through that same instance. Validate collects item summary
 * warnings before deciding whether to continue. Editing can be locked under a fixed resource code,
 * and navigation is disabled.
 */
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.Client.AcceptInvoice.Validation;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
namespace ralraRex.Invoice.Client.AcceptInvoice {
    public class AcceptInvoiceController : BaseObjectController {
        /// <summary>
        /// Created in the constructor and shared by Save and LoadItems.
        /// </summary>
        private readonly ACCEPT_INVOICE_BL _bl;

        public AcceptInvoiceController() : base(null) {
            _bl = new ACCEPT_INVOICE_BL();
        }

        public override bool CanNavigate {
            get { return false; }
        }
        public override BaseForm EditForm {
            get { return new AcceptInvoiceForm(); }
        }

        public override string LockResourceCode {
            get { return "ACCEPT_INVOICE"; }
        }

        public override bool Lockable {
            get { return true; }
        }

        public override bool CanModifyObject(IBusinessObject editObject) {
            return true;
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode) {
            // Ignores dataRowItem and editMode, so every call returns a new empty ACCEPT_INVOICE.
            var acceptInvoice = new ACCEPT_INVOICE();

            // The lambda captures acceptInvoice so that ValidateItem receives the owning object,
            // and the sender argument is discarded.
            acceptInvoice.ValidateItem = (sender, e) => ValidateItem(acceptInvoice, e);
            return acceptInvoice;
        }

        public override void Save(IBusinessObject item) {
            // The direct cast throws InvalidCastException for any other IBusinessObject type.
            _bl.Process((ACCEPT_INVOICE) item);
        }
        public List<ACCEPT_INVOICE_ITEM> LoadItems(string box) {
            return _bl.LoadItems(box);
        }
        private static void ValidateItem(ACCEPT_INVOICE obj, ValidationArgs e) {
            var validatingItem = (ACCEPT_INVOICE_ITEM)e.Item;
            switch (e.Level) {
                case ValidationLevel.OnField:
                    {
                        // Every field-level check on QTY_IN_PROCESS adds an
                        // InvalidQtyValidationError for the item. Other fields and item-level
                        // checks add nothing here.
                        if(e.FieldName=="QTY_IN_PROCESS") {
                            e.AddError(new InvalidQtyValidationError(validatingItem));
                        }
                    }
                    break;
                case ValidationLevel.OnItem:
                    break;
            }
        }

        public bool Validate(IBusinessObject item) {
            var invoice = (ACCEPT_INVOICE)item;
            var invoiceValidationArgs = new ValidationArgs(invoice);

            var itemValidationArgs = new ValidationArgs(invoice);
            // Only itemValidationArgs receives warnings here, and invoiceValidationArgs is passed
            // on as it was created.
            ValidationUtils.GetValidationItemSummaryWarnings(itemValidationArgs, invoice.Items);

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(invoiceValidationArgs, itemValidationArgs);
        }
    }
}

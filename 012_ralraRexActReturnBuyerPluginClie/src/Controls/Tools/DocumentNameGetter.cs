/*
 * Turns a document id into a display name through interchangeable strategies behind the abstract
 * GetDocumentName. The outgoing-invoice getter asks MV_ACT_RETURN_TO_BUYER_BL with a fixed type
 * id. The cheque getter loads the cheque through a cached CHEQUE_BL. The empty getter stands in
 * when no name is wanted.
 */
using System.Globalization;
using ralraRex.ActReturnBuyerPlugin.Server;
using ralraRex.Cheque.BusinessObjects;
using ralraRex.Cheque.Server;
using ralraRex.Common.Params;
using ralraRex.Common;

namespace ralraRex.ActReturnBuyerPlugin.Client.Controls.Tools {
    abstract internal class DocumentNameGetter {
        abstract public string GetDocumentName(long idDocument);
    }

    class InvoiceOutNameGetter : DocumentNameGetter {

        #region DocumentNameGetter Members

        public override string GetDocumentName(long id) {
            // A fresh business-logic object is created on every call, with nothing cached.
            MV_ACT_RETURN_TO_BUYER_BL mvNdsWriteoffBl = new MV_ACT_RETURN_TO_BUYER_BL();
            return mvNdsWriteoffBl.GetDocName(21L, id);
        }
        #endregion
    }

    class ChequeNameGetter : DocumentNameGetter {
        #region Members
        CHEQUE_BL businessLogicComponent;
        #endregion

        #region DocumentNameGetter Members

        public override string GetDocumentName(long idCheque) {
            // When GetObject returns no cheque, the method returns an empty string rather than
            // failing. For id 15 it returns "Чек <MNEMOCODE> № 15".
            ralraRex.Cheque.BusinessObjects.CHEQUE cheque = (CHEQUE)BusinessLogicComponent.GetObject(new ParamSet("ID_CHEQUE", idCheque));
            return cheque != null ?
                string.Format(CultureInfo.CurrentCulture, "Чек {0} № {1}", cheque.MNEMOCODE, (cheque.ID_CHEQUE).ToString())
                : string.Empty;
        }
        #endregion

        protected ralraRex.Cheque.Server.CHEQUE_BL BusinessLogicComponent {
            get {
                // The BL is fetched from BLProvider on first access and reused through the field
                // after that.
                return businessLogicComponent ?? (businessLogicComponent = (CHEQUE_BL)BLProvider.Instance.GetBL(typeof(CHEQUE_BL)));
            }
        }
    }

    class EmptyDocumentNameGetter : DocumentNameGetter {
        #region DocumentNameGetter Members

        public override string GetDocumentName(long idDocument) {
            return string.Empty;
        }

        #endregion
    }
}

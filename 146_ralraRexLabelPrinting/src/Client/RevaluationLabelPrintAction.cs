/*
 * Configures DocumentPrintAction for revaluation acts by naming the stored procedure and the XML
 * node that carries the document id, and switches the print form to its revaluation act layout.
 */
using System.Drawing.Printing;
using System.Windows.Forms;

using DevExpress.XtraReports.UI;

using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.LabelPrinting.Client
{
    public class RevaluationLabelPrintAction : DocumentPrintAction
    {
        protected override string ProcName
        {
            get { return "USP_ACT_REVALUATION2_GET_LOTS"; }
        }

        protected override string DocumentNodeName
        {
            get { return "ID_DOCUMENT"; }
        }

        protected override void CustomizeForm(LabelPrintForm form)
        {
            form.CustomizeControls(PrintLableFormConfigType.RevaluationAct);
        }

    }
}

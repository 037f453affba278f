// Stand-in for the DevExpress enum DevExpress.XtraRichEdit.DocumentFormat: the format of a rich text document.
namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { Undefined, PlainText, Html, Doc }
}

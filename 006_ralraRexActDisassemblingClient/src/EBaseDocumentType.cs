
/*
 * Enumerates four base document kinds: Movement, Invoice, Disassembling and ActReturnBuyer.
 */
namespace ralraRex.ActDisassembling.Client
{
    public enum EBaseDocumentType
    {
        Movement,

        Invoice,

        Disassembling,

        ActReturnBuyer
    }
}

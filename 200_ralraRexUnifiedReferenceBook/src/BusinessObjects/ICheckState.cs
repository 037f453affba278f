/*
 * Exposes one read-write Checked flag that implementers must provide.
 */
namespace ralraRex.UnifiedReferenceBook.BusinessObjects
{
    public interface ICheckState
    {
        bool Checked { get; set; }
    }
}

/*
 * Holds one settable Checked flag as an ICheckState implementation.
 */
using ralraRex.UnifiedReferenceBook.BusinessObjects;


namespace ralraRex.UnifiedReferenceBook.Controls
{
    public class CheckState : ICheckState
    {
        public bool Checked { get; set; }
    }
}

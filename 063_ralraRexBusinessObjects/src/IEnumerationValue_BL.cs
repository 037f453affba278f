/*
 * Contract whose List returns an untyped ArrayList for an EEnumerationGroup.
 */
using System.Collections;

namespace ralraRex.BusinessObjects
{
    public interface IEnumerationValue_BL
    {
        ArrayList List(EEnumerationGroup group);
    }

}

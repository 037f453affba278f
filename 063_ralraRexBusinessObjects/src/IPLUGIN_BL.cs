/*
 * Contract with one parameterless List method returning an untyped ArrayList.
 */
using System.Collections;

namespace ralraRex.BusinessObjects
{
    public interface IPLUGIN_BL
    {
        ArrayList List();
    }
}

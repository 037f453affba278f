/*
 * Four operation kinds numbered from zero, so None is the default value.
 */
namespace ralraRex.AtolOnline.API
{
    public enum EEOperation
    {
        None,
        Registration,
        GetFiscalDoc,
        Process
    }


}

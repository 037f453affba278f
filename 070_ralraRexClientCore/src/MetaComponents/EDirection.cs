/*
 * Names a begin or end direction; Begin is 0 and End is 1.
 */
namespace ralraRex.Client.Core.MetaComponents
{
   public enum EDirection
    {
       Begin,
       End
    }
}

/*
 * Lists the two kinds of cheque item: lot and service.
 */
namespace ralraRex.Cheque.Client.Controls
{
  public enum TYPE_CHEQUE_ITEM
  {
    TYPE_LOT = 0,
    TYPE_SERVICE = 1
  }

}

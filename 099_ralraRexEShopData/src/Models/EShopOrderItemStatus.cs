/*
 * Item status codes; Created is 1, so 0 has no name.
 */
namespace ralraRex.EShop.Data.Models
{
    public enum EShopOrderItemStatus : int
    {
        Created = 1,
    }
}

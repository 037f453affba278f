/*
 * Mutable person record with a string id, short and full name, phone, address, email, a region id
 * and a person type.
 */
using System;

namespace ralraRex.EShop.Interfaces.Interfaces
{
    /// <summary>
    /// Покупатель или контактное лицо заказа.
    /// </summary>
    public interface IPerson
    {
        string Id { get; set; }
        string Name { get; set; }
        string FullName { get; set; }
        string Phone { get; set; }
        string Address { get; set; }
        string Email { get; set; }
        Guid IdRegion { get; set; }
        PersonType Type { get; set; }
    }
}

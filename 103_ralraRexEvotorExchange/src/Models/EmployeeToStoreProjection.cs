/*
 * Pairs one employee Guid with one store Guid.
 */
using System;

namespace ralraRex.Evotor.Exchange.Models
{
    public class EmployeeToStoreProjection
    {
        public Guid EmployeeId { get; set; }

        public Guid StoreId { get; set; }
    }
}

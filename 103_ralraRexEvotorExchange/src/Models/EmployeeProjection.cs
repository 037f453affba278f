/*
 * Employee record with its own Guid, external id, name, phone, role, an optional employee Guid
 * link, its stores and an optional deletion time.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.Evotor.Exchange.Models
{
    public class EmployeeProjection
    {
        public Guid Id { get; set; }

        public string ExternalId { get; set; }

        public string Name { get; set; }

        public string Phone { get; set; }

        public string Role { get; set; }

        public Guid? F3TailEmloyeeId { get; set; }

        public List<StoreProjection> Stores { get; set; }

        public DateTime? Deleted { get; set; }
    }
}

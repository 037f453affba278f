/*
 * Employee record with names, phone and role; Stores starts as an empty list, so it is not null
 * when the JSON leaves it out.
 */
using System.Collections.Generic;

namespace ralraRex.Evotor.Api.Models
{
    public class EvotorEmployee
    {
        public string Uuid { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public string PatronomicName { get; set; }
        public string Phone { get; set; }
        public string Role { get; set; }

        /// <summary>
        /// Идентификаторы магазинов сотрудника.
        /// </summary>
        public List<string> Stores { get; set; } = new List<string>();
    }
}

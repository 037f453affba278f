/*
 * A row of a contractor query with a Guid Id, plus the Inn, Kpp, Name, ExternalId, BoxId and
 * DepartmentId values, all as strings.
 */
using System;

namespace ralraRex.EDM.Data.Models.Entities
{
    /// <summary>
    ///     Строка запроса Contractor
    /// </summary>
    public class ContractorDto
    {
        public Guid Id { get; set; }
        public string Inn { get; set; }
        public string Kpp { get; set; }
        public string Name { get; set; }
        public string ExternalId { get; set; }
        public string BoxId { get; set; }
        public string DepartmentId { get; set; }
    }
}

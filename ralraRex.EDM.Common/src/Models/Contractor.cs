using System;

namespace ralraRex.EDM.Common.Models
{
    /// <summary>
    ///     Контрагент
    /// </summary>
    public class Contractor
    {
        public Guid Id { get; set; }
        public string Inn { get; set; }
        public string Kpp { get; set; }
        public string Name { get; set; }
        /// <summary>
        ///     Идентификатор контрагента у оператора ЭДО
        /// </summary>
        public string ExternalId { get; set; }
        public string BoxId { get; set; }
        public string DepartmentId { get; set; }
    }
}

/*
 * Plain row holder: number, date, sender and recipient, optional stores on both sides, and
 * GoodsSent as a three-state flag where null stays distinct from false.
 */
using System;

namespace ralraRex.EDM.Data.Models.Entities
{
    /// <summary>
    ///     Строка запроса MovingBetweenUnits
    /// </summary>
    public class MovingBetweenUnitsDto
    {
        public Guid Id { get; set; }
        public string Number { get; set; }
        public DateTime Date { get; set; }
        public Guid SenderId { get; set; }
        public Guid RecipientId { get; set; }
        public Guid? SenderStoreId { get; set; }
        public Guid? RecipientStoreId { get; set; }
        public bool? GoodsSent { get; set; }
    }
}

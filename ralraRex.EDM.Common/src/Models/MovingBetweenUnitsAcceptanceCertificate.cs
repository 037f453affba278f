using System;

namespace ralraRex.EDM.Common.Models
{
    /// <summary>
    ///     Акт приёмки по перемещению между подразделениями
    /// </summary>
    public class MovingBetweenUnitsAcceptanceCertificate : DocumentBase
    {
        public Guid MovingBetweenUnitsId { get; set; }
    }
}

/*
 * A document data manager for moving-between-units acceptance certificates that adds no members.
 */
using ralraRex.EDM.Common.Models;

namespace ralraRex.EDM.Data.Interfaces
{
    public interface IMovingBetweenUnitsAcceptanceCertificateDataManager : IDocumentDataManager<MovingBetweenUnitsAcceptanceCertificate>
    {
    }
}

/*
 * A document data manager for moving between units that adds no members of its own.
 */
using ralraRex.EDM.Common.Models;

namespace ralraRex.EDM.Data.Interfaces
{
    public interface IMovingBetweenUnitsDataManager : IDocumentDataManager<MovingBetweenUnits>
    {
    }
}

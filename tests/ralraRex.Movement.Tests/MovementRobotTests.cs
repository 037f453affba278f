/*
 * Checks CorrectMovement, which cuts a movement down by correction lines matched on source lot. A
 * line whose whole quantity is corrected is removed, a partly corrected line keeps the rest, and
 * other lines stay as they are.
 */
using System.Collections.Generic;
using ralraRex.Movement.BusinessObjects;
using ralraRex.Movement.Server.RobotBl;
using Xunit;

namespace ralraRex.Movement.Tests
{
    public class MovementRobotTests
    {
        [Fact]
        public void CorrectionAfterPartialUnloadTrimsTheDocument()
        {
            var partly = new MOVEMENT_ITEM { ID_LOT_FROM = 1, QUANTITY = 5 };
            var whole = new MOVEMENT_ITEM { ID_LOT_FROM = 2, QUANTITY = 3 };
            var untouched = new MOVEMENT_ITEM { ID_LOT_FROM = 3, QUANTITY = 4 };
            var movement = new MOVEMENT(new[] { partly, whole, untouched });

            var toCorrect = new List<MOVEMENT_ITEM>
            {
                new MOVEMENT_ITEM { ID_LOT_FROM = 1, QUANTITY = 3 },
                new MOVEMENT_ITEM { ID_LOT_FROM = 2, QUANTITY = 3 }
            };

            // Lot 1 keeps 5 − 3 = 2. Lot 2 drops to 0 (3 − 3) and its line is removed. Lot 3 has
            // no correction and keeps 4. The call returns true here.
            Assert.True(MovementRobotBl.CorrectMovement(movement, toCorrect));
            Assert.Equal(new[] { partly, untouched }, movement.Items);
            Assert.Equal(2m, partly.QUANTITY);
            Assert.Equal(4m, untouched.QUANTITY);
        }
    }
}

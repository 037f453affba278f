/*
 * Finds duplicate rows in a return-to-circulation document. Two rows count as duplicates when they
 * point at the same lot.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.ActDeduction.Client.NEW.Server;
using ralraRex.ActDeduction.Client.DeductionReason.BusinessObject;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.CommonEx.Validation;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.ActDeduction.Client.NEW.Client.ActDeduction.Validation;
using ralraRex.ActDeduction.Client.NEW.Client.ActReturnToCirculation.Validation;

namespace ralraRex.ActDeduction.Client.NEW.Client
{
    public class ActReturnToCirculationUtils
    {
        /// <summary>
        /// Scans the rows in order and returns true with the first row that duplicates the given
        /// one. When no row does, it returns false with null.
        /// </summary>
        public static bool IsDuplicateItem(ACT_RETURN_TO_CIRCULATION obj, ACT_RETURN_TO_CIRCULATION_ITEM item, out ACT_RETURN_TO_CIRCULATION_ITEM duplicate)
        {
            duplicate = null;
            foreach (ACT_RETURN_TO_CIRCULATION_ITEM document in obj.Items)
            {
                if (IsDuplicate(document, item))
                {
                    duplicate = document;
                    return true;
                }
            }
            return false;
        }

        public static bool IsDuplicate(ACT_RETURN_TO_CIRCULATION_ITEM x, ACT_RETURN_TO_CIRCULATION_ITEM y)
        {
            // A row does not match itself. Two rows without a lot (empty Guid) do match each
            // other.
            return x != y && x.ID_LOT_GLOBAL == y.ID_LOT_GLOBAL;
        }
    }
}

/*
 * Wraps a list of BASE_ASSORTMENT_PLAN rows in one IBusinessObject with id 0, empty text and an
 * empty Guid, so the whole list travels as one object.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.AssortmentPlan.BusinessObjects
{
    public class BaseAssortmentPlanBindSuppliers : IBusinessObject
    {
        public Guid RowGuid
        {
            get { return Guid.Empty; }
        }

        public Int64 RowId
        {
            get { return 0; }
        }

        public string RowText
        {
            get { return string.Empty; }
        }

        public List<BASE_ASSORTMENT_PLAN> AssortmentPlan
        {
            get { return assortmentPlan; }
        }

        /// <summary>
        /// The list is created once and never replaced, so callers fill the returned list in place.
        /// </summary>
        private readonly List<BASE_ASSORTMENT_PLAN> assortmentPlan = new List<BASE_ASSORTMENT_PLAN>();
    }
}

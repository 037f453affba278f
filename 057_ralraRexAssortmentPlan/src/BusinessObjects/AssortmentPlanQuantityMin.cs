/*
 * Carries one contractor id and a list of base assortment plan rows as a business object whose
 * identity members are constants: an empty Guid, row id 0 and empty text.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.AssortmentPlan.BusinessObjects
{
    public class AssortmentPlanQuantityMin : IBusinessObject
    {
        /// <summary>
        /// The list is created with the object and exposed only through a getter, so it is never
        /// null and callers fill this same instance.
        /// </summary>
        private List<BASE_ASSORTMENT_PLAN> assortmentPlan = new List<BASE_ASSORTMENT_PLAN>();
        public long Id_contractor { get; set; }

        public List<BASE_ASSORTMENT_PLAN> AssortmentPlan
        {
            get { return assortmentPlan; }
        }

        #region IBusinessObject Members

        public Guid RowGuid
        {
            get { return Guid.Empty; }
        }

        public long RowId
        {
            get { return 0; }
        }

        public string RowText
        {
            get { return string.Empty; }
        }

        #endregion
    }
}

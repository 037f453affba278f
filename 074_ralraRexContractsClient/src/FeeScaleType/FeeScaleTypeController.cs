/*
 * Gives fee scale types their edit form and allows editing only while the type is not deleted.
 */
namespace ralraRex.Contracts.Client.FeeScaleType
{
    using System;
    using System.Windows.Forms;
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.Contracts.BusinessObjects;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;

    /// <summary>
    /// FeeScaleTypeController
    /// </summary>
    public class FeeScaleTypeController : TemplateController<FEE_SCALE_TYPE>
    {
        public override bool CanModifyObject(IBusinessObject editObject)
        {
            FEE_SCALE_TYPE feeScaleType = (FEE_SCALE_TYPE)editObject;
            // DateTime.MinValue in DATE_DELETED means the type has not been deleted; any other
            // date blocks modification.
            return feeScaleType.DATE_DELETED == DateTime.MinValue;
        }

        public override BaseForm EditForm
        {
            get { return new FeeScaleTypeForm(); }
        }
    }
}

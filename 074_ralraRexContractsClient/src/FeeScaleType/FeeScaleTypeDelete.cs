namespace ralraRex.Contracts.Client.FeeScaleType
{
    using ralraRex.Contracts.BusinessObjects;

    /// <summary>
    /// FeeScaleTypeDelete
    /// </summary>
    public class FeeScaleTypeDelete : TemplateMasterDelete<FeeScaleTypeController, FEE_SCALE_TYPE>
    {
    }
}

namespace ralraRex.Contracts.Client.FeeScaleType
{
    using ralraRex.Contracts.BusinessObjects;

    /// <summary>
    /// FeeScaleTypeEdit
    /// </summary>
    public class FeeScaleTypeEdit : TemplateMasterEdit<FeeScaleTypeController, FEE_SCALE_TYPE>
    {
    }
}

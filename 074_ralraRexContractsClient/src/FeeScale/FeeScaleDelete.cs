namespace ralraRex.Contracts.Client.FeeScale
{
    using ralraRex.Contracts.BusinessObjects;

    /// <summary>
    /// FeeScaleDelete
    /// </summary>
    public class FeeScaleDelete : TemplateDetailDelete<FeeScaleController, FEE_SCALE>
    {
    }
}

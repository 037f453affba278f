namespace ralraRex.Contracts.Client.FeeScale
{
    using ralraRex.Contracts.BusinessObjects;

    /// <summary>
    /// FeeScaleRestore
    /// </summary>
    public class FeeScaleRestore : TemplateRestore<FeeScaleController, FEE_SCALE>
    {
    }
}

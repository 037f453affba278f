namespace ralraRex.Contracts.Client.FeeScale
{
    using ralraRex.Contracts.BusinessObjects;

    /// <summary>
    /// FeeScaleEdit
    /// </summary>
    public class FeeScaleEdit : TemplateDetailEdit<FeeScaleController, FEE_SCALE>
    {
    }
}

namespace ralraRex.Contracts.Client.FeeScale
{
    using ralraRex.Contracts.BusinessObjects;
    using ralraRex.MetaData.Client;

    /// <summary>
    /// FeeScaleAdd
    /// </summary>
    public class FeeScaleAdd : TemplateDetailAdd<FeeScaleController, FEE_SCALE>
    {
    }
}

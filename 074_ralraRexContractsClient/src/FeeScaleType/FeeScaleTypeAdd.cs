namespace ralraRex.Contracts.Client.FeeScaleType
{
    using ralraRex.Contracts.BusinessObjects;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;

    /// <summary>
    /// FeeScaleTypeAdd
    /// </summary>
    public class FeeScaleTypeAdd : TemplateMasterAdd<FeeScaleTypeController, FEE_SCALE_TYPE>
    {
    }
}

namespace ralraRex.Contracts.Client.FeeScaleType
{
    using ralraRex.Contracts.BusinessObjects;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;

    /// <summary>
    /// FeeScaleTypeRestore
    /// </summary>
    public class FeeScaleTypeRestore : TemplateMasterRestore<FeeScaleTypeController, FEE_SCALE_TYPE>
    {
    }
}

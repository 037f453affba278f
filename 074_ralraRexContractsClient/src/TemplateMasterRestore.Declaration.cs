namespace ralraRex.Contracts.Client
{
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.Contracts.BusinessObjects;

    /// <summary>
    /// TemplateMasterRestore
    /// </summary>
    public abstract partial class TemplateMasterRestore<T, U> : TemplateRestore<T, U>
        where T : TemplateController<U>, new()
        where U : class, IBusinessObject, IContractsXML, new()
    {
    }
}

namespace ralraRex.Contracts.Client
{
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.Contracts.BusinessObjects;

    /// <summary>
    /// TemplateMasterDelete
    /// </summary>
    public abstract partial class TemplateMasterDelete<T, U> : TemplateDelete<T, U> 
        where T : TemplateController<U>, new() 
        where U : class, IBusinessObject, IContractsXML, new()
    {
    }
}

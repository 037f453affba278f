namespace ralraRex.Contracts.Client
{
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.Contracts.BusinessObjects;

    /// <summary>
    /// TemplateMasterEdit
    /// </summary>
    public abstract class TemplateMasterEdit<T, U> : TemplateEdit<T, U> 
        where T : TemplateController<U>, new() 
        where U : class, IBusinessObject, IContractsXML, new()
    {
    }
}

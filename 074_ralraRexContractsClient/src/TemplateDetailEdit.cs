namespace ralraRex.Contracts.Client
{
	/// <summary>
	/// Класс для создания контролов редактирования детальной части
	/// </summary>
	public abstract class TemplateDetailEdit<T, U> : TemplateEdit<T, U>
		where T : TemplateController<U>, new()
        where U : class, CommonEx.Base.ObjectController.IBusinessObject, BusinessObjects.IContractsXML, new()
	{
	}
}

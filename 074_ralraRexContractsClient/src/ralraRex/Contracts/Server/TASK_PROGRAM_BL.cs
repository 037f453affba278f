namespace ralraRex.Contracts.Server
{
	using ralraRex.Contracts.BusinessObjects;

	/// <summary>
	/// TASK_PROGRAM_BL: целевые программы госконтрактов (загрузка, сохранение процедурами USP_TASK_PROGRAM_*)
	/// </summary>
	public class TASK_PROGRAM_BL : TEMPLATE_BL<TASK_PROGRAM>
	{
	}
}

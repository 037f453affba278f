namespace ralraRex.ActReturn.BusinessObjects
{
	/// <summary>
	/// Причина возврата поставщику. The act stores it as a text code (REASON_CODE, see
	/// ReturnReasonDescription); only the "other" reason carries a free-text description.
	/// </summary>
	public enum ReturnReason
	{
		Other = 0
	}
}

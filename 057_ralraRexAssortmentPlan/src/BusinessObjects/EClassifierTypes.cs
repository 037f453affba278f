namespace ralraRex.AssortmentPlan.BusinessObjects
{
	/* 
	 * Типы используемых классификаторов, для которых строятся ассортиментные планы
	 * */
	public enum EClassifierTypes
	{
		ContractorGroup,
		GoodsGroup,
		ATS
	}
}

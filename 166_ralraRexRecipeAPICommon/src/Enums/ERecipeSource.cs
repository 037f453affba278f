namespace ralraRex.RecipeAPI.Common.Enums
{
	/// <summary>
	/// Перечисление источников
	/// </summary>
	public enum ERecipeSource
	{
		/// <summary>
		/// Пустое значение - когда обрабатывающая величина не задана
		/// </summary>
		None,
		EVVAVO = 1,
		/// <summary>
		/// Источник Emias
		/// </summary>
		EMIAS = 2,
		/// <summary>
		/// Источник Medicata
		/// </summary>
		MEDICATA = 3,
		/// <summary>
		/// Внешнее Р-АПИ (настройка USE_EXTERNAL_API)
		/// </summary>
		ExternalAPI = 4,
		/// <summary>
		/// Источник Госуслуги (курсовые рецепты закрываются продажей)
		/// </summary>
		Gosuslugi = 5
	}
}

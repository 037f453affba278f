/*
 * Lists the recipe sources with explicit values from 0 to 9, plus alias names that map onto the
 * same values.
 */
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
		Gosuslugi = 5,
		/// <summary>
		/// Собственный источник системы (рецепты ralraRex): дополнительные данные рецепта не пишутся
		/// </summary>
		RalraRex = 6,
		/// <summary>
		/// Рецепты, полученные синхронизацией через сервис рецептов (RecipeManagerApi, прямой маршрут)
		/// </summary>
		RalraRexSync = 7,
		/// <summary>
		/// Источник LIS (источник рецепта сервиса по умолчанию)
		/// </summary>
		LIS = 8,
		/// <summary>
		/// Локальный источник: источник строки заказа, который не распознан
		/// </summary>
		Local = 9,

		// Синонимы: те же источники под именами, которыми их называют вызывающие (коды - по основным
		// именам, см. ERecipeSourceCode).
		Undefined = None,
		/// <summary>
		/// Each alias equals its primary member; for example Default equals None, which is 0, and
		/// Medikata equals MEDICATA, which is 3. Enum.ToString on such a value may return any of
		/// the names that share it.
		/// </summary>
		Default = None,
		Evvavo = EVVAVO,
		Emias = EMIAS,
		Medikata = MEDICATA
	}
}

/*
 * Selects JSON (0) or SOAP (1) serialization, and the uppercase names are aliases of the same two
 * values.
 */
namespace ralraRex.RecipeAPI.Common.Enums
{
	/// <summary>
	/// Перечисление типов сериализаторов
	/// </summary>
	public enum ETypeSerializer
	{
		/// <summary>
		/// Сериализация по типу JSON
		/// </summary>
		Json = 0,
		/// <summary>
		/// Сериализация по типу Soap
		/// </summary>
		Soap = 1,

		// Синонимы
		JSON = Json,
		SOAP = Soap
	}
}

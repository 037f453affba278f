/*
 * Carries per-connection settings: which recipe API source to use, whether to route through a
 * gateway, and which serializer to apply.
 */
using ralraRex.RecipeAPI.Common.Enums;

namespace ralraRex.RecipeAPI.Common.Entities.Transport
{
	public class ConnectionData
	{
		/// <summary>
		/// Defaults to the name of ERecipeSource.None stored as a string, no gateway, and JSON.
		/// </summary>
		public ConnectionData()
		{
			ApiSource = ERecipeSource.None.ToString();
			UseGateway = false;
			TypeSerializer = ETypeSerializer.Json;
		}

		/// <summary>
		/// Источник API
		/// </summary>
		public string ApiSource { get; set; }

		/// <summary>
		/// Использовать gateway
		/// </summary>
		public bool UseGateway { get; set; }

		/// <summary>
		/// Тип сериализации
		/// </summary>
		public ETypeSerializer TypeSerializer { get; set; }
	}
}

using ralraRex.RecipeAPI.Common.Enums;
using ralraRex.SyvoVex.Interfaces.Entities;
using ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.SyvoVex.Interfaces.Requests
{
    /// <summary>
    /// Nothing here is validated or defaulted. RecipeSource starts at the enum's default value, and
    /// the other members start as null until the caller sets them.
    /// </summary>
    public class ERecipeBaseRequest : IERecipeBaseRequest
    {
        /// <summary>
        /// Тип рецепта
        /// </summary>
        public ERecipeSource RecipeSource { get; set; }
        /// <summary>
        /// Информация об аптеке
        /// </summary>
        public PharmacyInfo PharmacyInfo { get; set; }

        /// <summary>
        /// Информация о ПО
        /// </summary>
        public SoftwareInfo SoftwareInfo { get; set; }

        /// <summary>Идентификатор запроса</summary>
        public string RequestId { get; set; }

        /// <summary>Идентификатор клиента</summary>
        public string ClientId { get; set; }
    }
}

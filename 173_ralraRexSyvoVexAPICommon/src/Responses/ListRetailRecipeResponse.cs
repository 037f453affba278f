/*
 * Wraps the recipe list reply and exposes Recipes by reading through Addition, giving null when
 * Addition is null.
 */
namespace ralraRex.SyvoVexAPI.Common.Responses
{
    using System.Collections.Generic;

    using Entities;
    using Newtonsoft.Json;

    public class ListRetailRecipeResponse : SyvoVexApiResult
    {
        private Addition _addition;
        [JsonProperty("addition")]
        public Addition Addition {
            get {
                return _addition;
            }

            set {
                _addition = value;

                // Assigning Addition, including during deserialization, stores this response in
                // the Addition's Response. A null value only clears the field.
                if (_addition != null)
                { _addition.Response = this; }
            }
        }

        public List<RetailRecipe> Recipes
        {
            get
            {
                if (Addition == null)
                    return null;
                else
                    return Addition.Recipes;
            }
        }
    }
}

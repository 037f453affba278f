using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Позиция отпуска по рецепту
    /// </summary>
    [Serializable]
    public class recipe_union
    {
        public string sgtin { get; set; }

        public string sold_part { get; set; }
    }
}

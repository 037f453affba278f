namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Строка "свойство - значение" для показа объекта деревом: Id строки, Id родителя (-1 - корень),
    /// уровень вложенности, имя свойства, его описание и значение.
    /// </summary>
    public class Eav
    {
        public int Id { get; set; }

        public int ParentId { get; set; }

        public int Level { get; set; }

        public string Property { get; set; }

        public string Attribute { get; set; }

        public object Value { get; set; }
    }
}

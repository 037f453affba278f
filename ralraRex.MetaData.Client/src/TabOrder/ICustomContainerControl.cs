namespace ralraRex.MetaData.TabOrder
{
    /// <summary>
    /// Элемент формы, который сам состоит из элементов, названных атрибутом ControlName
    /// (поле выбора с кнопками).
    /// </summary>
    public interface ICustomContainerControl
    {
    }
}

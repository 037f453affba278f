namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Выбор поля источника данных для поля объекта (подпись, список полей, сопоставление по
    /// карте): тот же элемент, что ralraRex.GoodsDefect.BaseClasses.FieldSelectControl (перенесён
    /// сюда из 119 без изменений), под именем, которым его называют формы загрузки накладных.
    /// </summary>
    public class FieldSelectControl : ralraRex.GoodsDefect.BaseClasses.FieldSelectControl
    {
    }
}

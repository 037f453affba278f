namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Поле ввода, выделяющее текст при входе: то же поле, что ralraRex.MetaData.Core.TextBoxEx,
    /// под именем, которым его называют формы документов.
    /// </summary>
    public class TextBoxEx : ralraRex.MetaData.Core.TextBoxEx
    {
    }
}

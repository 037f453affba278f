namespace ralraRex.MetaData.Interfaces
{
    /// <summary>
    /// Форма редактирования объекта: отдаёт редактируемый объект. Перенос в элементы формы и обратно,
    /// проверка - в IBaseFormMethods (ralraRex.CommonEx.Base.ObjectController).
    /// </summary>
    public interface IObject
    {
        /// <summary>Редактируемый объект.</summary>
        object GetObject();
    }
}

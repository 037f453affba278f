using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.MetaData.Interfaces
{
    /// <summary>
    /// Форма редактирования объекта: перенос объекта в элементы формы и обратно, проверка.
    /// </summary>
    public interface IObject
    {
        /// <summary>Значения элементов формы - в объект.</summary>
        void Control2Object(IBusinessObject editObject);

        /// <summary>Объект - в элементы формы.</summary>
        void Object2Control(IBusinessObject editObject);

        /// <summary>Можно ли менять объект в форме.</summary>
        void SetControlsState(bool canModify);

        bool ValidateObject(IBusinessObject editObject);

        /// <summary>Редактируемый объект.</summary>
        object GetObject();
    }
}

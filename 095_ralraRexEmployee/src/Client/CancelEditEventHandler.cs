using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.Employee.Client
{
    /// <summary>
    /// Обработчик начала редактирования объекта (CancelEditEventArgs.EditingObject; null - новый).
    /// </summary>
    public delegate void CancelEditEventHandler(object sender, CancelEditEventArgs e);
}

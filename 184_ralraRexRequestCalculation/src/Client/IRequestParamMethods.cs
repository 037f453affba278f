using System;
using System.Windows.Forms;

namespace ralraRex.Request.Calculation.Client
{
    /// <summary>
    /// Панель настроек параметров расчёта: переносит значения параметров в элементы и обратно.
    /// </summary>
    public interface IRequestParamMethods
    {
        void Object2Control(params IRequestParam[] param);
        void Control2Object(params IRequestParam[] param);
        void ClearData();
        Control Control { get; }
        Type[] SupportsParams { get; }
        string Category { get; }
    }
}

using System;

namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Текст ошибки для пользователя, если метод завершился исключением; может содержать места
    /// подстановки {0}, {1}... (см. GTINGuard.GetFriendlyFault).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class GTINFriendlyFaultAttribute : Attribute
    {
        public GTINFriendlyFaultAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }
}

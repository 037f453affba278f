using System;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Ошибка, для которой уже подготовлен текст пользователю (<see cref="GTINException.ErrorFriendly"/>);
    /// повторно не оборачивается.
    /// </summary>
    [Serializable]
    public class GTINExceptionFriendly : GTINException
    {
        public GTINExceptionFriendly()
        {
        }

        public override string Message
        {
            get { return !string.IsNullOrWhiteSpace(ErrorFriendly) ? ErrorFriendly : base.Message; }
        }
    }
}

using System;

namespace ralraRex.Kiz.Extensions.Works
{
    /// <summary>
    /// Работа с результатом.
    /// </summary>
    public class Work<T> : Work
    {
        readonly Func<T> _func;

        protected Work()
        {
        }

        protected Work(Func<T> func)
        {
            _func = func;
        }

        /// <summary>Результат; при ошибке - значение по умолчанию.</summary>
        public T Result { get; protected set; }

        /// <summary>Работа из функции.</summary>
        public static Work<T> Op(Func<T> func)
        {
            return new Work<T>(func);
        }

        /// <summary>Добавить обработчик ошибки.</summary>
        public new Work<T> Catch(Action<Exception> handler)
        {
            AddHandler(handler);
            return this;
        }

        /// <summary>Выполнить работу в текущем потоке и вернуть результат.</summary>
        public new T Execute()
        {
            Run();
            return Result;
        }

        protected override void OnExecute()
        {
            Result = default(T);
            if (_func != null)
                Result = _func();
        }
    }
}

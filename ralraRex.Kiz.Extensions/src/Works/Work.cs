using System;
using System.Threading.Tasks;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Extensions.Works
{
    /// <summary>
    /// Работа: выполняется синхронно (<see cref="Execute"/>) или в фоне (<see cref="Start"/>).
    /// Ошибка запоминается в <see cref="Error"/> и передается обработчикам <see cref="Catch"/>;
    /// без обработчика ошибка передается дальше (при фоновом выполнении - в журнал).
    /// </summary>
    public class Work : IWork
    {
        readonly Action _action;
        Action<Exception> _handler;

        protected Work()
        {
        }

        protected Work(Action action)
        {
            _action = action;
        }

        public Exception Error { get; protected set; }

        /// <summary>Работа из действия.</summary>
        public static Work Op(Action action)
        {
            return new Work(action);
        }

        /// <summary>Добавить обработчик ошибки.</summary>
        public Work Catch(Action<Exception> handler)
        {
            AddHandler(handler);
            return this;
        }

        /// <summary>Выполнить работу в текущем потоке.</summary>
        public void Execute()
        {
            Run();
        }

        /// <summary>Выполнить работу в фоне.</summary>
        public Task Start()
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    Run();
                }
                catch (Exception exception)
                {
                    GTINUtils.Error(Kz.Log, exception);
                }
            });
        }

        public void Run()
        {
            Error = null;
            try
            {
                OnExecute();
            }
            catch (Exception exception)
            {
                Error = exception;
                var handler = _handler;
                if (handler == null)
                    throw;
                handler(exception);
            }
        }

        protected void AddHandler(Action<Exception> handler)
        {
            if (handler != null)
                _handler += handler;
        }

        /// <summary>Выполнение работы.</summary>
        protected virtual void OnExecute()
        {
            if (_action != null)
                _action();
        }
    }
}

using System.Collections.Generic;

namespace ralraRex.Kiz.Extensions.Works
{
    /// <summary>
    /// Работа из последовательности шагов: шаги выполняются по очереди по мере перебора; результат -
    /// результат последнего выполненного шага с результатом подходящего типа. Ошибка шага с обработчиком
    /// не прерывает последовательность, без обработчика - прерывает.
    /// </summary>
    public class SequenceWork<T> : Work<T>
    {
        readonly IEnumerable<IWork> _steps;

        public SequenceWork(IEnumerable<IWork> steps)
        {
            _steps = steps;
        }

        protected override void OnExecute()
        {
            Result = default(T);
            if (_steps == null)
                return;

            foreach (var step in _steps)
            {
                if (step == null)
                    continue;

                step.Run();
                object value;
                if (TryGetResult(step, out value))
                    Result = value is T ? (T)value : default(T);
            }
        }

        static bool TryGetResult(IWork step, out object value)
        {
            value = null;
            var type = step.GetType();
            while (type != null)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Work<>))
                {
                    value = type.GetProperty("Result").GetValue(step, null);
                    return true;
                }
                type = type.BaseType;
            }
            return false;
        }
    }
}

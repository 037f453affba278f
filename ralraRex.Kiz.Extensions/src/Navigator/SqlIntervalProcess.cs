using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Extensions.Navigator
{
    /// <summary>
    /// Периодический вызов хранимой процедуры (формирование заданий обмена, очистка ошибок и т.п.).
    /// </summary>
    public class SqlIntervalProcess : IIntervalProcess
    {
        readonly string _procedure;
        readonly int _periodMilliseconds;

        public SqlIntervalProcess(string procedure, int periodMilliseconds)
        {
            _procedure = procedure;
            _periodMilliseconds = periodMilliseconds;
        }

        public int PeriodMilliseconds
        {
            get { return _periodMilliseconds; }
        }

        public virtual void Execute()
        {
            Kz.DB.SP(_procedure).ExecuteNonQuery();
        }

        /// <summary>Выполнить процедуру один раз в текущем потоке.</summary>
        public void ExecuteSync()
        {
            Execute();
        }
    }
}

using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Extensions.Caches
{
    /// <summary>
    /// Периодическое обновление списка приостановленных кодов (Kz.Cache.Halt); раз в 10 минут.
    /// </summary>
    public class GTINHaltLoader : IIntervalProcess
    {
        public int PeriodMilliseconds
        {
            get { return 10 * 60 * 1000; }
        }

        public void Execute()
        {
            Kz.Cache.Halt.Load();
        }

        /// <summary>Оборот кода приостановлен.</summary>
        public static bool IsStop(string code)
        {
            return Kz.Cache.Halt.Contains(code);
        }
    }
}

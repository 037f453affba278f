using System;
using System.IO;
using System.Threading;

namespace ReplicationLib.ClassUtils
{
    /// <summary>
    /// Единственный экземпляр обменивателя на локальном хранилище: файл блокировки
    /// (SingleLaunchConfig.FileName) держится открытым без совместного доступа, пока объект
    /// жив. Если блокировка выключена в настройках (IsNeedUseLock), запуск разрешён всегда.
    /// </summary>
    public sealed class SingleLaunchController : IDisposable
    {
        private readonly SingleLaunchConfig config;
        private FileStream lockStream;

        private SingleLaunchController(SingleLaunchConfig config)
        {
            this.config = config;
            if (!config.IsNeedUseLock)
            {
                IsEnableRun = true;
                return;
            }

            try
            {
                lockStream = new FileStream(config.FileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                lockStream.SetLength(0);
                using (StreamWriter writer = new StreamWriter(lockStream, System.Text.Encoding.UTF8, 1024, true))
                {
                    writer.WriteLine("{0:dd.MM.yyyy HH:mm:ss} {1} {2}", DateTime.Now, Environment.MachineName, System.Diagnostics.Process.GetCurrentProcess().Id);
                }
                lockStream.Flush();
                IsLockedLocal = true;
                IsEnableRun = true;
            }
            catch (IOException)
            {
                // файл держит другой экземпляр
                lockStream = null;
                IsEnableRun = false;
            }
        }

        public static SingleLaunchController Create(SingleLaunchConfig config)
        {
            return new SingleLaunchController(config);
        }

        /// <summary>
        /// Можно работать: блокировка взята или не нужна.
        /// </summary>
        public bool IsEnableRun { get; private set; }

        /// <summary>
        /// Этот экземпляр держит блокировку локального хранилища.
        /// </summary>
        public bool IsLockedLocal { get; private set; }

        /// <summary>
        /// Пауза перед выходом копии, которой работать не дали (BeforeExitTimeOutSec).
        /// </summary>
        public void SleepBeforeExit()
        {
            Thread.Sleep(TimeSpan.FromSeconds(config.BeforeExitTimeOutSec));
        }

        public void Dispose()
        {
            if (lockStream != null)
            {
                lockStream.Dispose();
                lockStream = null;
                IsLockedLocal = false;
            }
        }
    }
}

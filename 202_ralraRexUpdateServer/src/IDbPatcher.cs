using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Исправление данных БД, выполняемое после обновления до версии Version.
    /// </summary>
    internal interface IDbPatcher
    {
        VersionNumber Version { get; }

        void AfterUpdate();
    }
}

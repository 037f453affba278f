using ralraRex.ARMCommon.Config;
using ralraRex.ARMUtils;
using ralraRex.MetaData.Server;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Строка подключения рабочего места для ConnectionStringProvider.Current: с loadAsEmployee —
    /// к БД кассы (той, с которой работает кассир), иначе — к серверной БД.
    /// </summary>
    public class ArmServerConnectionString : IConnectionStringProvider
    {
        private readonly bool _loadAsEmployee;

        public ArmServerConnectionString(bool loadAsEmployee)
        {
            _loadAsEmployee = loadAsEmployee;
        }

        public string ConnectionString
        {
            get { return _loadAsEmployee ? AppConfigManager.LocalConnectionString : DBUtils.ConnectionString; }
        }
    }
}

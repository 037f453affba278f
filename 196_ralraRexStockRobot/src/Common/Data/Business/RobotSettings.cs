/*
 * Holds one robot's connection, store, timeout and login settings as plain properties behind
 * IRobotSettings. The constructor sets default timeouts, and ToString prints the address and port
 * the robot is reached at. Equality uses host name, port and store, and the hash code is built
 * from store and port, so equal objects hash alike.
 */
using System;
using ralraRex.StockRobot.Common.Interfaces;

namespace ralraRex.StockRobot.Common.Data.Business
{
    /// <summary>
    /// Класс содержит параметры робота
    /// </summary>
    [Serializable]
    public class RobotSettings : IRobotSettings
    {
        private string _hostName;

        private string _ipAddress;

        private bool _useIpAddress;

        private int _port;

        private string _type;

        private int _idStore;

        #region Timeout

        private int _diagnosticTimeout;

        private int _getQuantityTimeout;

        private int _pickOrderTimeout;

        private Guid _robotId;

        private string _login;

        private string _password;

        private int _robot_id;

        private int _storage_id;
        #endregion

        #region Свойства

        public string HostName { get { return _hostName; } set { _hostName = value; } }

        public string IPAddress { get { return _ipAddress; } set { _ipAddress = value; } }

        /// <summary>
        /// Chooses whether ToString shows IPAddress or HostName; Equals compares HostName either
        /// way.
        /// </summary>
        public bool UseIPAddress { get { return _useIpAddress; } set { _useIpAddress = value; } }

        public int Port { get { return _port; } set { _port = value; } }

        public string Type { get { return _type; } set { _type = value; } }

        public int IdStore { get { return _idStore; } set { _idStore = value; } }

        public int DiagnosticTimeout { get { return _diagnosticTimeout; } set { _diagnosticTimeout = value; } }

        public int GetQuantityTimeout { get { return _getQuantityTimeout; } set { _getQuantityTimeout = value; } }

        public int PickOrderTimeout { get { return _pickOrderTimeout; } set { _pickOrderTimeout = value; } }

        public string Login { get { return _login; } set { _login = value; } }

        public string Password { get { return _password; } set { _password = value; } }

        public int Robot_Id { get { return _robot_id; } set { _robot_id = value; } }

        public int Storage_Id { get { return _storage_id; } set { _storage_id = value; } }

        private int _idStoreReturn;

        public int IdStoreReturn
        {
            get { return _idStoreReturn; } set { _idStoreReturn = value; }
        }

        
        #endregion
        /// <summary>
        /// Конструктор, инициализирующий объект
        /// </summary>
        public RobotSettings()
        {
            // Defaults for instances not filled from stored settings: 1000 for diagnostics, 2000
            // for quantity requests and 10000 for pick orders. RobotModel.GetAll overwrites all
            // three.
            DiagnosticTimeout = 1000;
            GetQuantityTimeout = 2000;
            PickOrderTimeout = 10000;
        }

        /// <summary>
        /// Метод переопределяет ToString
        /// </summary>
        /// <returns>Строковое представление класса</returns>
        public override string ToString()
        {
            // Takes the IP address or the host name depending on UseIPAddress, then appends the
            // port. With UseIPAddress false, HostName "robot1" and Port 6050, the result is
            // "robot1:6050".
            return string.Format("{0}:{1}", UseIPAddress ? IPAddress : HostName, Port);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var settings = obj as RobotSettings;

            if (settings == null)
            {
                return false;
            }

            // IPAddress, Type and RobotId take no part here, so two settings with the same host,
            // port and store are equal even if their IP addresses differ.
            return HostName == settings.HostName && Port == settings.Port && IdStore == settings.IdStore;
        }

        /// <summary>
        /// Получает хеш-код для текущего экземпляра
        /// </summary>
        /// <returns>Значение хеш-кода, которое является код текущего экземпляра</returns>
        public override int GetHashCode()
        {
            // XOR of IdStore and Port, so IdStore 5 and Port 3 give 6. Equal objects share both
            // values, so they always get the same hash.
            return this.IdStore ^ this.Port;
        }

        public Guid RobotId
        {
            get { return this._robotId; }

            set { this._robotId = value; }
        }
    }
}

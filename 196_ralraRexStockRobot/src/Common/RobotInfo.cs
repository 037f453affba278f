/*
 * Pairs a robot's settings with its device so both can be shown or queried as one object. The two
 * references are fixed at construction. Browsable(false) hides them in a property grid.
 */
using System.ComponentModel;
using ralraRex.StockRobot.Common.Interfaces;

namespace ralraRex.StockRobot.Common
{
    public class RobotInfo
    {
        readonly IRobotSettings _robotSettings;
        readonly IDevice _device;

        [Browsable(false)]
        public IRobotSettings RobotSettings
        {
            get { return _robotSettings; }
        }

        [Browsable(false)]
        public IDevice Device
        {
            get { return _device; }
        }

        /// <summary>
        /// Reads the device on every call, so the value follows the live connection. A null device
        /// passed to the constructor throws here.
        /// </summary>
        public bool IsConnected
        {
            get { return Device.IsConnected; }
        }

        /// <summary>
        /// The displayed name is whatever the settings object's ToString returns.
        /// </summary>
        public string RobotName
        {
            get { return RobotSettings.ToString(); }
        }

        public RobotInfo(IRobotSettings robotSettings, IDevice device)
		{
            _robotSettings = robotSettings;
            _device = device;
        }
    }
}

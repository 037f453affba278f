/*
 * Turns the robot setting records loaded by StockRobotSettingBL into RobotSettings objects, one
 * per record, copying the connection, store, timeout, credential and robot id fields.
 */
using System.Collections.Generic;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.StockRobot.Client.StockRobotSetting;
using System;

namespace ralraRex.StockRobot.Common.Data.Business
{
    /// <summary>
    /// Модель робота 
    /// </summary>
    public class RobotModel
    {
        /// <summary>
        /// Инициализирует экземпляр класса 
        /// </summary>
        public RobotModel()
                    {
                        
                    }

        /// <summary>
        /// Builds a new list on each call, and the list is empty when Load yields no records. Store
        /// and timeout values are cast to int as they are copied.
        /// </summary>
        public List<RobotSettings> GetAll()
        {
            List<RobotSettings> settings = new List<RobotSettings>();

            var currentSettings = _settings.Load(null, false);

            foreach (var item in currentSettings)
            {
                var currentSetting = new RobotSettings();
                currentSetting.RobotId = item.ID_ROBOT_SETTING;
                currentSetting.HostName = item.DNS;
                currentSetting.IPAddress = item.IP_ADDRESS;
                currentSetting.UseIPAddress = item.USE_IP;
                currentSetting.Port = item.PORT;
                currentSetting.Type = item.TYPE;
                currentSetting.IdStore = (int)item.ID_STORE;
                currentSetting.DiagnosticTimeout = (int)item.TIMEOUT_DIAG;
                currentSetting.GetQuantityTimeout = (int)item.TIMEOUT_STOCK;
                currentSetting.PickOrderTimeout = (int)item.TIMEOUT_UNLOAD;
                currentSetting.Login = item.LOGIN;
                currentSetting.Password = item.PASSWORD;
                currentSetting.Robot_Id = item.ROBOT_ID;
                currentSetting.Storage_Id = item.STORAGE_ID;
                currentSetting.IdStoreReturn = (int) item.ID_STORE_RETURN ; 
                settings.Add(currentSetting);
            }

            return settings;
        }

        /// <summary>
        /// The field initializer runs before the constructor body, so GetAll can use this object
        /// even though the field is declared last.
        /// </summary>
        private readonly StockRobotSettingBL _settings = new StockRobotSettingBL();
    }
}

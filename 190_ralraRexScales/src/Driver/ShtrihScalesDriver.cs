using System;
using Interop.Shtrih.DrvLP_4_5;
using ralraRex.MetaData.Core;

namespace ralraRex.Scales.Driver
{
    /// <summary>
    /// Драйвер работы с весами Штрих-М
    /// </summary>
    public class ShtrihScalesDriver
    {
        /// <summary>
        /// Драйвер работы с весами
        /// </summary>
        private static readonly DrvLPClass driver = new DrvLPClass();

        /// <summary>
        /// Текущий Пароль администратора
        /// </summary>
        private int currentPwd;

        /// <summary>
        /// Установить соединение
        /// </summary>
        /// <param name="ip">Ip-адрес</param>
        /// <param name="pwd">Пароль администратора</param>
        public bool Connect(string ip, int pwd)
        {
            // Any previous session on the shared static driver is closed first, so every instance
            // of this class talks to only one scale at a time.
            Disconnect();
            driver.DeviceInterface = 1;
            driver.RemoteHost = ip;
            driver.Password = pwd;
            CheckResult(driver.Connect());
            // The password is remembered only on success; the later methods reassign it before
            // each command because the driver object is shared.
            if (driver.Connected)
                currentPwd = pwd;
            return driver.Connected;
        }

        /// <summary>
        /// Закрыть соединение
        /// </summary>
        public void Disconnect()
        {
            if (driver.Connected)
            {
                CheckResult(driver.Disconnect());
                // -1 marks that no password is held while disconnected.
                currentPwd = -1;
            }
        }

        /// <summary>
        /// Проверить соединение с заданными параметрами
        /// </summary>
        /// <param name="ip">Ip-адрес</param>
        /// <param name="pwd">Пароль администратора</param>
        public void TestConnection(string ip, int pwd)
        {
            // The finally block always disconnects, even when the connection or the format setting
            // throws, so a test never leaves the shared driver connected.
            try
            {
                if (Connect(ip, pwd))
                {
                    SetBarCodeFormat();
                }
            }
            finally
            {
                Disconnect();
            }
        }

        /// <summary>
        /// Установить формат штриход
        /// </summary>
        public void SetBarCodeFormat()
        {
            CheckConnected();
            // Reasserted before every command because another instance may have changed the shared
            // driver's password since this one connected.
            driver.Password = currentPwd;
            driver.BCFormat = 7; //EAN13 для весового товара
            CheckResult(driver.SetBCFormat());
        }


        /// <summary>
        /// Задать префикс для штрихкода весового товара
        /// </summary>
        /// <param name="prefix">Префикс-двоичный весовой товар</param>
        public void SetBarCodePrefix(int prefix)
        {
            CheckConnected();
            driver.Password = currentPwd;
            driver.PrefixBCWeightGoods = prefix;
            CheckResult(driver.SetWeightPrefixBC());
        }

        /// <summary>
        /// Передать номенклатурную позицию в весоизмерительное устройство
        /// </summary>
        /// <param name="code">Код</param>
        /// <param name="name">Наименование</param>
        /// <param name="price">Цена за кг.</param>
        public void SetGoodsInfo(int code, string name, decimal price)
        {
            CheckConnected();
            driver.Password = currentPwd;
            // The scale code serves as both the PLU number and the item code.
            driver.PLUNumber = code;
            driver.Price = price;
            driver.ItemCode = code;
            driver.NameFirst = name;
            // Optional fields are reset explicitly so values left from a previous item on the
            // shared driver are not sent with this one.
            driver.NameSecond = null;
            driver.ShelfLife = 0;
            driver.GroupCode = 0;
            driver.MessageNumber = 0;
            driver.PictureNumber = 0;
            driver.ROSTEST = null;
            CheckResult(driver.SetPLUData());

            // Only codes up to the hotkey limit get a key, and a code maps to the key with the
            // same number; larger codes are stored as PLUs without a key.
            if (code <= ScalesUtils.MAX_HOT_KEY_COUNT)
            {
                driver.Hotkey = code;
                driver.HotkeyType = 1; //Код PLU
                // PLUNumber is set again because the hotkey call reads it as the target of the
                // key.
                driver.PLUNumber = code;
                CheckResult(driver.SetHotkeyValue());
            }
            else
            {
                Logger.Debug($"Для товара с кодом {code} быструю клавишу не задаем (превышено максимально допустимое значение).");
            }
        }

        /// <summary>
        /// Reassigns the hotkey with this number to a special-message type, detaching it from its
        /// PLU.
        /// </summary>
        public void ClearHotKey(int code)
        {
            CheckConnected();
            driver.Password = currentPwd;
            driver.Hotkey = code;
            driver.HotkeyType = 12; //Спец. сообщение
            CheckResult(driver.SetHotkeyValue());
        }

        /// <summary>
        /// Удалить базу данных о номенклатурных позициях (о весовом товаре)
        /// </summary>
        public void ClearGoodsDB()
        {
            CheckConnected();
            driver.Password = currentPwd;

            //При удалении данных об ассортименте, таблица рекламных сообщений обнуляется
            //Поэтому, чтобы не потерять установленные рекламные сообщения, перед очисткой
            //номенклатурных позиций, сохраняем установленное в настоящий момент рекламное
            //сообщение
            CheckResult(driver.GetReclameMessage());
            // The message is copied to a local before clearing, because the clear wipes it on the
            // device.
            string reclameString = driver.ReclameString;

            //Очистить данные об ассортименте
            CheckResult(driver.ClearGoodsDB());

            //Устанавливаем сохраненное рекламное сообщение
            driver.ReclameString = reclameString;
            // If the clear fails, the exception skips this step; if restoring fails, the goods are
            // already gone.
            CheckResult(driver.SetReclameMessage());
        }
        

        /// <summary>
        /// Проверить, что соединение с весами установлено
        /// </summary>
        private void CheckConnected()
        {
            // Thrown before any driver property is set, so a command never runs without a session.
            if (!driver.Connected)
            {
                throw new Exception("Не установлено соединение с весами");
            }
        }

        /// <summary>
        /// Проверить результат выполнения вызова
        /// </summary>
        /// <param name="result">Код результата</param>
        private void CheckResult(int result)
        {
            // Any nonzero return becomes an exception carrying the driver's own result code and
            // description.
            if (result != 0)
                throw new Exception($"{ driver.ResultCode} {driver.ResultCodeDescription}");
        }
    }
}

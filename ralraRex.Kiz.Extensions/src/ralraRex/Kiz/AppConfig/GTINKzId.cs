namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Идентификатор клиента (client_id) учетной системы в ГИС "Маркировка".
    /// </summary>
    public class GTINKzId : ConfigSetting<string>
    {
        public GTINKzId()
        {
        }
    }
}

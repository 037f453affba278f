namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Идентификатор места деятельности (sys_id) для регистрации пользователя.
    /// </summary>
    public class GTINKzSysId : ConfigSetting<string>
    {
        public GTINKzSysId()
        {
        }
    }
}

namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Пароль пользователя ГИС "Маркировка".
    /// </summary>
    public class GTINKzPassword : ConfigSetting<string>
    {
        public GTINKzPassword()
        {
        }
    }
}

namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Пользователь ГИС "Маркировка" для входа по паролю.
    /// </summary>
    public class GTINKzUserId : ConfigSetting<string>
    {
        public GTINKzUserId()
        {
        }
    }
}

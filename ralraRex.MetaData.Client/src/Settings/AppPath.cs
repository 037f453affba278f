namespace ralraRex.MetaData.Client.Settings
{
    /// <summary>
    /// Зарегистрированный путь программы (раздел App Paths реестра): имя раздела - имя файла
    /// программы, значение по умолчанию - её путь.
    /// </summary>
    public class AppPath
    {
        public AppPath(string name, string defaultValue)
        {
            Name = name;
            DefaultValue = defaultValue;
        }

        public string Name { get; private set; }

        public string DefaultValue { get; private set; }
    }
}

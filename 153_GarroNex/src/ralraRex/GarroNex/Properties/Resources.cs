namespace ralraRex.GarroNex.Properties
{
    /// <summary>
    /// Ресурсы сборки: файлы встроенной установки GarroNex (программа и её библиотеки), по имени.
    /// Файл ресурсов пуст - самих файлов в исходниках нет.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("ralraRex.GarroNex.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }
    }
}

namespace ralraRex.Dictionary.Client.Tools.DictionaryActions
{
    /// <summary>
    /// Базовый класс действий для справочников
    /// </summary>
    public abstract class DictionaryBaseAction : PluginAction
    {
        private DictionaryActionConfiguration configuration = null;

        /// <summary>
        /// Конфигурация для выполнения текущего действия
        /// </summary>
        public DictionaryActionConfiguration Configuration
        {
            get
            {
                return configuration;
            }
        }

        /// <summary>
        /// The configuration is stored as given and never replaced, so it must not be null for
        /// actions that use it.
        /// </summary>
        public DictionaryBaseAction(DictionaryActionConfiguration c)
        {
            this.configuration = c;
        }
    }
}

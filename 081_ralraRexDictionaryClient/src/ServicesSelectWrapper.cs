/*
 * Wraps the SERVICE2 selection plugin and lets a caller type into its quick-filter text box
 * through FillFilter, with Plugin giving direct access to the plugin view.
 */
using System;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client
{
    public sealed class ServicesSelectWrapper : BaseWrapper
    {
        #region Constants

        private const string mPluginCode = "SERVICE2";

        #endregion


        #region Constructors

        public ServicesSelectWrapper()
        {
            // Looks up the ucServiceFilter once. Because of the null-conditional call, a null
            // pluginControl also ends in the exception below, so a constructed wrapper always
            // holds a filter for FillFilter to use.
            mServiceFilter = pluginControl?.FindControl(typeof(ucServiceFilter)) as ucServiceFilter;
            if (mServiceFilter == null)
            {
                throw new Exception("Не найден фильтр для журнала услуги");
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Код плагина для отбора
        /// </summary>
        protected override string PluginCode
        {
            get { return mPluginCode; }
        }

        /// <summary>
        /// Плагин
        /// </summary>
        public PluginFormView Plugin
        {
            get { return PluginControl; }
        }

        #endregion

        #region Fields

        private readonly ucServiceFilter mServiceFilter;

        #endregion

        #region Public methods

        /// <summary>
        /// Установить текст в текстоове поле быстрого фильтра.
        /// </summary>
        public void FillFilter(string text)
        {
            mServiceFilter.SetText(text);
        }

        #endregion
    }
}

using ralraRex.CommonEx.Controls;
using ralraRex.InternetOrder.InternetOrderStateComment.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.InternetOrderStateComment.Client
{
    /// <summary>
    /// Класс отвечает за выбор комментария к внутреннему статусу заказа.
    /// Задача - связь формы выбора плагина с тем мнемокодом представляющим выбираемый плагин и определения выбранных объектов
    /// </summary>
    public class UCInternetOrderStateCommentSelect : MetaPluginDictionarySelectControl
    {
        /// <summary>
        /// This holds the last accepted selection. It is swapped in and out around the base cancel
        /// check, so base code sees the candidate value.
        /// </summary>
        InternetOrderStateComment.BusinessObjects.InternetOrderStateComment _internetOrderStateComment;
        /// <summary>
        /// Мнемокод выбираемого плагина
        /// </summary>
        public override string PluginMnemocode
        {
            // This mnemocode ties the select control to the plugin form it opens. It must match
            // the plugin's registered code.
            get { return "INTERNET_ORDER_STATE"; }
        }

        /// <summary>
        /// Получение оюъекта комментария к внутреннему статусу заказа
        /// </summary>
        public InternetOrderStateComment.BusinessObjects.InternetOrderStateComment InternetOrderStateComment
        {
            get { return _internetOrderStateComment; }
        }

        /// <summary>
        /// Процедура отката выбранного значения
        /// </summary>
        /// <param name="value">Выбранное значение</param>
        /// <returns>
        /// True - откатываемся
        /// False - остаемся
        /// </returns>
        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            var currentInternetOrderStateCommentItem = _internetOrderStateComment;
            // The candidate is loaded before the base check runs, so any handlers called by the
            // base see the new object.
            _internetOrderStateComment =
                (InternetOrderStateComment.BusinessObjects.InternetOrderStateComment) new InternetOrderStateCommentController().Load(value, EEditMode.Edit);

            // If the base returns true, the change is cancelled.
            var result = base.OnCancelValueChanging(value);
            if (result)
            {
                // On cancel, the earlier selection is put back, so the property never exposes a
                // rejected value.
                _internetOrderStateComment = currentInternetOrderStateCommentItem;
            }
            return result;
        }

        /// <summary>
        /// Процедура боработки перед открытием выбора
        /// </summary>
        /// <returns></returns>
        protected override bool OnBeforePluginShow()
        {
            // The base result is passed through unchanged. Checks added here must go after it and
            // return false to block opening.
            var result = base.OnBeforePluginShow();
            if (!result)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Процедура формирования фильтра
        /// </summary>
        private void SetFilter()
        {
        }
    }
}

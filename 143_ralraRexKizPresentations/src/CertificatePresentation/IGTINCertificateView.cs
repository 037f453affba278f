namespace ralraRex.Kiz.Presentations.CertificatePresentation
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    ///     Выводит диалог с возможность выбора сертификатов 
    /// </summary>
    public interface IGTINCertificateView
    {
        /// <summary>
        ///     Перед отображением окна
        /// </summary>
        event Func<object> BeforeShow;


        /// <summary>
        ///     После закрытия окна
        /// </summary>
        event Action AfterClose;


        /// <summary>
        ///     Отображает модальное окно
        /// </summary>
        DialogResult ShowDialog();


        /// <summary>
        ///     Отображает не модальное окно
        /// </summary>
        void Show();
    }
}

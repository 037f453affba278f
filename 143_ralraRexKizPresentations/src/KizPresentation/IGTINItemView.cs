namespace ralraRex.Kiz.Presentations.KizPresentation
{
    using System.Windows.Forms;

    /// <summary>
    /// Просмотр и редактирование кода группы товара
    /// </summary>
    public interface IGTINItemView
    {
        /// <summary>
        /// Ввод кода группы товаров
        /// </summary>
        event System.Func<string, InputKizEventArgs> InputKiz;

        /// <summary>
        /// Задает информацию
        /// </summary>
        void SetInfo(string info);

        /// <summary>
        /// Задает имя
        /// </summary>
        void SetName(string name);

        /// <summary>
        /// Отображает назначенный диалог модальным окном в текущем потоке
        /// </summary>
        DialogResult ShowDialog();

        /// <summary>
        /// Показывает Form
        /// </summary>
        void Show();
    }
}

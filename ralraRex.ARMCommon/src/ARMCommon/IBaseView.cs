using System.Windows.Forms;

namespace ralraRex.ARMCommon
{
    /// <summary>
    /// Окно рабочего места кассира, которым управляет презентер (BasePresenter).
    /// </summary>
    public interface IBaseView
    {
        DialogResult ShowDialog();

        void Close();
    }
}

using System;
using System.Windows.Forms;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Оформление окон программы.
    /// </summary>
    public class SkinManagerEx
    {
        /// <summary>
        /// Включает оформление окон по умолчанию для потока окон; вызывается до создания первого
        /// окна.
        /// </summary>
        public void ApplyDefaultSkinForUIThread()
        {
            Application.EnableVisualStyles();
            try
            {
                Application.SetCompatibleTextRenderingDefault(false);
            }
            catch (InvalidOperationException)
            {
                // Окна уже созданы: вывод текста остаётся прежним.
            }
        }
    }
}

/*
 * Shows a customer-facing form that fills a secondary monitor and keeps it updated with the
 * current cheque. Detect opens the form when a non-primary screen exists and none is tracked yet,
 * and closes it when no secondary screen is found. The form is tracked only by its window handle,
 * which each method turns back into the form with Control.FromHandle. RefreshData and Clear do
 * nothing until Detect has created the form.
 */
using ralraRex.ARMCasher.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using System.Drawing;
namespace ralraRex.ARMCasherNew.ScreenMultiManager
{
    /// <summary>
    /// Основная часть реализации мультискрина. 
    /// Необходимо создать объект этого класса.
    /// </summary>
    public class ScreenMultiMan
    {
        /// <summary>
        /// Дескриптор формы
        /// </summary>
        private IntPtr formHandle = IntPtr.Zero;

        /// <summary>
        /// Set while Detect creates and shows the form, so that any Detect call made during that
        /// time does nothing.
        /// </summary>
        private bool silent = false;

        /// <summary>
        /// Проверяет наличие второго экрана и соотвественно покажет Multiscreen или скроет
        /// </summary>
        public void Detect(CHEQUE ch, bool showItemsNames, List<Promotion> promotionList)
        {
            if (!silent)
            {
                var secondaryScreen = Screen.AllScreens.FirstOrDefault(f => !f.Primary);
                if (secondaryScreen != null)
                {
                    //Если хэндл не существует пытаемся его найти по идентификатору
                    if (formHandle == IntPtr.Zero)
                    {
                        FormForSecondaryScreen f = Control.FromHandle(formHandle) as FormForSecondaryScreen;
                        if (f == null)
                        {
                            silent = true;
                            f = new FormForSecondaryScreen();
                            formHandle = f.Handle;
                            // The data is loaded before the form is shown, so the form appears
                            // already filled.
                            RefreshData(ch, showItemsNames, promotionList);
                            ShowFormInOtherScreen(secondaryScreen, f);
                            silent = false;
                        }
                    }

                }
                else
                {
                    // если вторго  экрана нет, нужно скрыть или вовсе закрыть форму второго экрана
                    if (formHandle != IntPtr.Zero)
                    {
                        FormForSecondaryScreen f = Control.FromHandle(formHandle) as FormForSecondaryScreen;
                        if (f != null)
                        {
                            f.Close();
                            // Resetting the handle lets a later Detect create a new form when a
                            // secondary screen appears again.
                            formHandle = IntPtr.Zero;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Показывает форму на экране или же другом экране
        /// </summary>
        public void ShowFormInOtherScreen(Screen screen, Form form)
        {
            // A manual start position is needed for Location to take effect. The form is made
            // borderless and topmost, and is sized to the screen's full Bounds rather than its
            // working area.
            form.StartPosition = FormStartPosition.Manual;
            form.TopMost = true;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Location = screen.Bounds.Location;
            form.Size = new System.Drawing.Size(screen.Bounds.Width, screen.Bounds.Height);
            form.Show();
        }

        /// <summary>
        /// перерисовка окна
        /// </summary>
        public void RefreshData(CHEQUE cheque, bool showItemsNames, List<Promotion> promotionList, decimal? discountSum = null, decimal? maxAllowSum = null)
        {
            // Does nothing when no form was created or the stored handle no longer resolves to the
            // form.
            if (formHandle != IntPtr.Zero)
            {
                FormForSecondaryScreen f = Control.FromHandle(formHandle) as FormForSecondaryScreen;
                if (f != null)
                {
                    f.RefreshData(cheque, showItemsNames, promotionList, discountSum, maxAllowSum);
                }
            }
        }

        /// <summary>
        /// Passes the clear request to the open form, if there is one. The handle is kept, so the
        /// form stays tracked.
        /// </summary>
        public void Clear()
        {
            if (formHandle != IntPtr.Zero)
            {
                FormForSecondaryScreen f = Control.FromHandle(formHandle) as FormForSecondaryScreen;
                if (f != null)
                {
                    f.Clear();
                }
            }
        }
    }

}

/*
 * Extension helpers for WinForms controls. They run an action on a control's UI thread, walk the
 * control tree (descendants of a given type, a control and its parents, every nested control) and
 * rescale the fonts of grids and trees. The tree walks recurse through Controls and build their
 * results eagerly into lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;

namespace ralraRex.MetaData.Extensions.UI
{
    /// <summary>
    /// Расширения для элементов окон.
    /// </summary>
    public static class ControlExtensions
    {
        /// <summary>Выполняет action в потоке элемента (из любого потока).</summary>
        public static void PerformSafely(this Control control, Action action)
        {
            // Invoke is synchronous, so a call from another thread waits until action has finished
            // on the control's thread.
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }

        /// <summary>Все вложенные элементы типа T (на любой глубине).</summary>
        public static IEnumerable<T> FindAllChildrenByType<T>(this Control control) where T : Control
        {
            List<T> list = new List<T>();
            foreach (Control child in control.Controls)
            {
                // Each match is added before its own children, giving depth-first pre-order. The
                // search also continues inside matched controls, so T nested in T is returned too.
                T typed = child as T;
                if (typed != null)
                    list.Add(typed);
                list.AddRange(child.FindAllChildrenByType<T>());
            }
            return list;
        }

        /// <summary>Элемент и все его родители до окна.</summary>
        public static IEnumerable<Control> GetControlPath(this Control control)
        {
            List<Control> path = new List<Control>();
            // The control itself comes first and the top-most parent comes last.
            for (Control current = control; current != null; current = current.Parent)
                path.Add(current);
            return path;
        }

        /// <summary>Выполняет action для элемента и всех вложенных.</summary>
        public static void ProcessAllControls(this Control control, Action<Control> action)
        {
            action(control);
            foreach (Control child in control.Controls)
                child.ProcessAllControls(action);
        }

        private static Font Scaled(Font font, float factor)
        {
            // The size is the system default font size times factor, not the current size, so
            // repeated calls do not compound. The minimum is 1 point; for example, 8.25 with
            // factor 1.5 gives 12.375.
            return new Font(font.FontFamily, Math.Max(1f, SystemFonts.DefaultFont.Size * factor), font.Style);
        }

        /// <summary>Масштаб шрифта таблицы (factor - доля обычного размера).</summary>
        public static void ApplyScale(this GridControl grid, float factor)
        {
            grid.Font = Scaled(grid.Font, factor);
        }

        public static void ApplyScale(this DataGridView grid, float factor)
        {
            Font font = Scaled(grid.Font, factor);
            grid.DefaultCellStyle.Font = font;
            grid.ColumnHeadersDefaultCellStyle.Font = font;
            // Rows get the font height plus 6 pixels. Existing rows are resized separately because
            // RowTemplate affects only rows added later.
            grid.RowTemplate.Height = font.Height + 6;
            foreach (DataGridViewRow row in grid.Rows)
                row.Height = font.Height + 6;
        }

        /// <summary>Масштаб шрифта дерева (factor - доля обычного размера).</summary>
        public static void ApplyScale(this TreeView tree, float factor)
        {
            tree.Font = Scaled(tree.Font, factor);
        }

        /// <summary>Масштаб шрифта дерева: из previous в current.</summary>
        public static void ApplyScale(this TreeView tree, float previous, float current)
        {
            // Relative scaling; for example, 9 points going from 1.0 to 1.5 becomes 13.5.
            // Non-positive factors are ignored, which also avoids dividing by zero.
            if (previous <= 0 || current <= 0)
                return;
            tree.Font = new Font(tree.Font.FontFamily, tree.Font.Size / previous * current, tree.Font.Style);
        }
    }
}

namespace ralraRex.Pricing.Compilation
{
  using System;

  /// <summary>
  /// Контроллер переполнения стека.
  /// Класс служит для ликвидации очень редких ошибок приложения "Переполнение стека".
  /// В скомпилированых схемах расчета находятся формулы с зависимостями.
  /// Для ликвидации ошибки переполнения класс контролирует количество компиляций (уровень погружения).
  /// </summary>
  public class StackOverflowController
  {
    /// <summary>
    /// Максимальный уровень погружения.
    /// </summary>
    private const int max_level = 24;
    /// <summary>
    /// Уровень погружения, используется для предотвращения бесконечных вызовов в схемах расчета.
    /// </summary>
    static int level = 0;

    /// <summary>
    /// Добавить уровень погружения. 
    /// </summary>
    public static void AddLevel()
    {
      // The level is one static counter shared by the whole process. Every AddLevel must be paired
      // with a SubLevel, even when an exception occurs, or the depth drifts.
      level++;

      // A 25th nested level throws; levels 1 through 24 are allowed.
      if (level > max_level)
      {
        throw new System.Exception("Переполнение стека.");
      }
    }

    /// <summary>
    /// Вычесть уровень погружения. 
    /// </summary>
    public static void SubLevel()
    {
      level--;
    }

    /// <summary>
    /// Сбросить уровень погружения. 
    /// </summary>
    public static void ResetLevel()
    {
      level = 0;
    }

  }
}

using System;
using System.Threading;

namespace ralraRex.UnifiedReferenceBook.Forms
{
    /// <summary>
    /// Бегущие точки после текста ожидания: раз в полсекунды отдает подписчикам Animating очередной
    /// кадр ("текст", "текст.", "текст..", "текст..."); подписчик, вернувший true, останавливает
    /// анимацию.
    /// </summary>
    public class TextAnimation
    {
        private const int Period = 500;

        private readonly string _text;
        private readonly Timer _timer;
        private int _frame;

        public event Func<string, bool> Animating;

        public TextAnimation(string text)
        {
            _text = text;
            _timer = new Timer(Tick, null, Period, Period);
        }

        private void Tick(object state)
        {
            Func<string, bool> handler = Animating;
            if (handler == null)
                return;
            _frame = (_frame + 1) % 4;
            if (handler(_text + new string('.', _frame)))
                _timer.Dispose();
        }
    }
}

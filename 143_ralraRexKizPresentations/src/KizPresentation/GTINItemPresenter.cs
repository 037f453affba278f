/*
 * Drives GTINItemForm through a GTINItemModel with two lazy iterators. NextItem yields items still
 * short of their quantity, and NextKiz validates and stores each submitted code for the current
 * item. Each Return in the view calls OnInputKiz, which stores the text and advances the code
 * iterator. When that iterator ends, OnInputKiz moves to the next item, and when items run out it
 * reports completion. Run must set up both enumerators before any input arrives.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.Kiz.Presentations.KizPresentation
{
    public class GTINItemPresenter
    {
        private IEnumerator<InputKizEventArgs> _kizReader;

        private IEnumerator<GTINItem> _itemReader;

        private GTINItemModel _model;

        private IGTINItemView _view;

        private string _currentKiz;

        private Func<GTINItem, string, string> _kizValidator;


        public GTINItemPresenter()
        {
            _view = new GTINItemForm();
            _view.InputKiz += OnInputKiz;
        }

        /// <summary>
        /// _currentKiz must be set before MoveNext, because NextKiz's body reads it only when it
        /// resumes. For example, with Quantity 2 and no codes, the first Return stores one code and
        /// yields the progress text. The second stores the next code and ends the iterator, so the
        /// next item is taken.
        /// </summary>
        private InputKizEventArgs OnInputKiz(string kiz)
        {
            _currentKiz = kiz;

            if (_kizReader.MoveNext())
            {
                return _kizReader.Current;
            }

            // When the code iterator ends, the code that filled the previous item has already been
            // stored. The new enumerator starts with the next code the view sends.
            if (_itemReader.MoveNext())
            {
                var current = _itemReader.Current;
                _kizReader = NextKiz().GetEnumerator();
                return new InputKizEventArgs(false, current.Name, string.Format("Ввод КИЗ {0} из {1}", current.Kiz.Count + 1, current.Quantity), null);
            }

            return new InputKizEventArgs(true, null, null, null);
        }

        public void Run(GTINItemModel model, Func<GTINItem, string, string> kizValidator)
        {
            // A null validator becomes one that always returns an empty string, so every code is
            // accepted. A null model becomes an empty one, so Run returns without showing the
            // view.
            _kizValidator = kizValidator ?? ((x, y) => string.Empty);

            _model = model ?? new GTINItemModel();

            _itemReader = NextItem().GetEnumerator();
            // Creating this enumerator before the item reader moves is possible because NextKiz's
            // body does not run until its first MoveNext, by which time Current is set.
            _kizReader = NextKiz().GetEnumerator();

            if (!_itemReader.MoveNext()) return;


            var current = _itemReader.Current;

            if (current == null) return;

            _view.SetInfo(string.Format("Ввод КИЗ {0} из {1}", current.Kiz.Count + 1, current.Quantity));
            _view.SetName(current.Name);

            _view.ShowDialog();
        }

        /// <summary>
        /// The iterator changes the model as it goes, raising negative quantities to 0. It skips
        /// null entries and items that are already full.
        /// </summary>
        private IEnumerable<GTINItem> NextItem()
        {
            foreach (var item in _model.Items)
            {
                if (item == null) continue;

                item.Quantity = item.Quantity < 0 ? 0 : item.Quantity;

                if (item.Kiz.Count < item.Quantity)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// An empty or whitespace validator result accepts the code and appends it. Any other text
        /// rejects it and is sent back as Error. Duplicates are accepted unless the validator
        /// rejects them. The iterator ends without yielding once the item is full.
        /// </summary>
        private IEnumerable<InputKizEventArgs> NextKiz()
        {
            while (true)
            {
                var current = _itemReader.Current;

                if (current == null) break;

                if (current.Kiz.Count >= current.Quantity) break;

                var goods = current.Name;

                string error = _kizValidator(current, _currentKiz);

                if (string.IsNullOrWhiteSpace(error))
                {
                    current.Kiz.Add(_currentKiz);
                }

                var info = string.Format("Ввод КИЗ {0} из {1}", current.Kiz.Count + 1, current.Quantity);

                if (current.Kiz.Count >= current.Quantity) break;

                yield return new InputKizEventArgs(false, goods, info, error);
            }


        }
    }

    /// <summary>
    /// The view treats blank Name, Info and Error as "leave unchanged", and closes only when
    /// IsCompleted is true.
    /// </summary>
    public class InputKizEventArgs
    {
        public readonly bool IsCompleted;
        public readonly string Error;
        public readonly string Info;
        public readonly string Name;

        public InputKizEventArgs(bool isCompleted, string name, string info, string error)
        {
            IsCompleted = isCompleted;
            Error = error;
            Info = info;
            Name = name;
        }
    }
}

/*
 * Suggests bindings between dictionary items and reference-system codes by text similarity, on a
 * background thread. For each item without bound codes, Bind scores every code by the Dice
 * coefficient of the item's keyword letter pairs against the code's digrams, gathers the scores in
 * a MaxNCollection, and raises NewCode with progress and an AutoBindedCodes that preselects the
 * first candidate. CancelBind stops the loop at its next check; Complete is raised when the thread
 * ends, after cancellation too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ralraRex.MetaData.Core.MetaGe;
using ExtRefSystemExport.BusinessObjects;

namespace ExtRefSystemExport.Client
{
    public class AutoBindedCodes:ITableEditorItem
    {
        #region Properties

        public BindedExtRefSystemCode[] Codes { get; private set; }

        public BIND_DESCRIPTION_ITEM BindDescriptionItem { get; private set; }

        public Boolean IsChecked { get; set; }

        public Decimal? Percent { get; private set; }

        public String Code { get; private set; }

        public String Name { get; private set; }

        public String CodeName { get; private set; }

        #endregion

        /// <summary>
        /// Marks the row checked only when the percent is known and at least 75; for example 75 is
        /// checked, while 74.9 and null are not.
        /// </summary>
        public void Bind(BindedExtRefSystemCode code)
        {
            IsChecked = code.Percent >= 75 && code.Percent != null;
            Percent = code.Percent;
            Code = code.Code;
            CodeName = code.Name;
        }

        public AutoBindedCodes(BIND_DESCRIPTION_ITEM item,BindedExtRefSystemCode[] codes)
        {
            Codes = codes;
            BindDescriptionItem = item;
            Name = item.Name;
            // AutoBinder only builds this with a non-empty array, so the first element is always
            // there.
            Bind(codes[0]);
        }
    }

    public class AutoBinder
    {
        #region Fields

        private readonly IEnumerable<BIND_DESCRIPTION_ITEM> _dicts;
        private readonly IEnumerable<EXT_REF_SYSTEM_CODES> _codes;
        /// <summary>
        /// Once set it stays set, so after CancelBind any later RunBind returns at the first check.
        /// </summary>
        private readonly ManualResetEvent _cancelEvent;

        #endregion

        public AutoBinder(IEnumerable<BIND_DESCRIPTION_ITEM> dicts, IEnumerable<EXT_REF_SYSTEM_CODES> codes)
        {
            _dicts = dicts;
            _codes = codes;
            _cancelEvent = new ManualResetEvent(false);
        }

        public void CancelBind()
        {
            _cancelEvent.Set();
        }

        #region Events

        /// <summary>
        /// Событие завершения обработки автокодировки
        /// </summary>
        public event Action Complete;

        private void OnComplete()
        {
            if (Complete != null)
                Complete();
        }

        #endregion

        #region Threading

        /// <summary>
        /// Запускает автокодировку в отдельном потоке.<br/>
        /// По окончании работы потока вызывается событие <see cref="Complete"/>
        /// </summary>
        public void RunBind()
        {
            Action action = new Action(Bind);

            // Bind runs on a thread-pool thread and OnEndBind is its callback, so NewCode and
            // Complete are raised on that pool thread, not the caller's.
            action.BeginInvoke(OnEndBind, null);
        }
        /// <summary>
        /// Метод вызываемый по окончании работы потока
        /// </summary>
        private void OnEndBind(IAsyncResult ar)
        {
            Action action = (Action)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;
            // EndInvoke rethrows any exception from Bind, in which case Complete is not raised.
            action.EndInvoke(ar);
            OnComplete();
        }

        #endregion

        /// <summary>
        /// Метод вызывает событие о создании нового кода
        /// </summary>
        /// <param name="percent">Процент выполнения</param>
        /// <param name="code">Связанный код</param>
        private void OnNewCode(int percent,AutoBindedCodes code)
        {
            if(NewCode != null)
                NewCode(percent, code);
        }

        private void Bind()
        {
            // Count enumerates the items once before the loop; with no items the loop never runs,
            // so the division below cannot hit zero.
            Int32 count = _dicts.Count();
            Int32 currCount = 0;

            foreach(BIND_DESCRIPTION_ITEM item in _dicts)
            {
                // WaitOne(0) only polls the event without blocking.
                if (_cancelEvent.WaitOne(0))
                    return;

                // Counted before the skip, so progress covers every item; the third of four gives
                // 3 * 100 / 4 = 75.
                currCount++;

                // Если есть связанные значения, то пропускаем
                if (item.Codes.Count > 0)
                    continue;

                String[] itemWordPairAbreviatures = SimilarityAlgorithm.WordLetterPairs(item.Keywords);

                MaxNCollection<BindedExtRefSystemCode> bindedCodes = new MaxNCollection<BindedExtRefSystemCode>();

                foreach(EXT_REF_SYSTEM_CODES code in _codes)
                {
                    if (_cancelEvent.WaitOne(0))
                        return;

                    String[] codePairAbreviatures = code.Digramms;
                    Decimal per = (Decimal)SimilarityAlgorithm.DiceCoefficient(itemWordPairAbreviatures, codePairAbreviatures);

                    bindedCodes.Add(new BindedExtRefSystemCode(per, code));
                }

                if(bindedCodes.Length <= 0)
                    continue;

                AutoBindedCodes abc = new AutoBindedCodes(item, bindedCodes.ToArray());

                OnNewCode(currCount * 100 / count, abc);
            }
        }

        /// <summary>
        /// Событие наступающее при появлении нового связанного кода
        /// </summary>
        public event Action<Int32 ,AutoBindedCodes> NewCode; 
    }
}

using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Processes.BaseProcesses;

namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    public class GTINRestMultiSendTask: GTINTask, IGTINRestTask   
    {
        private readonly IGTINService _service;
        private readonly IGTINFactory _factory; 
        public GTINRestMultiSendTask(KizDocument kizDocument, IGTINFactory factory) : base(kizDocument, factory.GetLifeTimeManager())
        {
            _service = factory.GetService();
            _factory = factory; 
        }

        public override IGTINFactory GTINFactory
        {
            get { return _factory; }
        }

        

        /// <summary>
        /// Sends items one at a time, each wrapped in its own single-item document, and waits for
        /// each send before starting the next. An empty document sends nothing.
        /// </summary>
        protected override void OnExecute()
        {
            var items = Document.Items;
            if( items.Length < 1 ) return;

            // One scratch document is reused for every send; it is cleared before each item is
            // added, so it never holds more than one item.
            var doc = new KizDocument();
            for (int i = 0; i < Document.Items.Length; i++)
            {
                var item = items[i];
                doc.Clear();
                doc.Add(item);
                Kz.Async.Wait(() => _service.Execute(doc, _factory), false); 
            }


        }


    }
}

/*
 * Runs one bonus recalculation job from its saved settings. Execute reads the restore parameters
 * and turns the empty contractor id, the auto-date mode and the market codes into the values the
 * stored procedure expects. It then makes a single call to BonusesCalculateBL.Calculate.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;
using ralraRex.Dictionary.BusinessObjects.Bonuses;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Tasks.BonusesCalculate
{
    public class BonusesCalculateTask: ITask, IDisposable
    {
        private readonly IJobContext _context;
        private readonly BonusesCalculateTaskSettings _settings;
        private List<Guid> _idErrorList;
        
        public BonusesCalculateTask(IJobContext context, BonusesCalculateTaskSettings settings)
        {
            _context = context;
            _settings = settings;
        }

        public void Dispose()
        {
        }

        public void Execute()
        {
            var restore = _settings.ChequeItemProfitRestore;
            var restoreType = restore.RESTORE_TYPE;
            var restoreDestination = restore.RESTORE_DESTINATION;
            // Guid.Empty means no contractor was chosen, so it is sent as null.
            var idContractorGlobal = restore.ID_CONTRACTOR_GLOBAL == Guid.Empty ? null : (Guid?)restore.ID_CONTRACTOR_GLOBAL;
            // This is called before the dates are read, so DATE_FROM and DATE_TO below hold
            // whatever this call leaves in them.
            restore.CalculateDate();
            // In auto mode both dates are sent as null, and the procedure gets the auto flag
            // instead.
            var dtFrom = restore.AUTO_CALCULATE_DATE ? null : (DateTime?)restore.DATE_FROM;
            var dtTo = restore.AUTO_CALCULATE_DATE ? null : (DateTime?)restore.DATE_TO;
            var autoCalculateDate = restore.AUTO_CALCULATE_DATE;

            // Each market code becomes one Code node in a document fragment, and the fragment's
            // inner XML is the string passed to the Xml parameter.
            var xml = new XmlDocument().CreateDocumentFragment();
            foreach (var code in restore.MARKET_CODE_LIST)
            {
                xml.AddNode("Code", code);
            }
            // An empty market list leaves the fragment empty. In that case null is sent instead of
            // an empty string.
            var marketCodeList = string.IsNullOrWhiteSpace(xml.InnerXml) ? null : xml.InnerXml;

            BonusesCalculateBL.Calculate(restoreType, restoreDestination, idContractorGlobal, dtFrom, dtTo,
                                         marketCodeList, autoCalculateDate);
        }

        #region ITask Members

        public event Action<TaskProgressEventArgs> Progress;

        #endregion
    }
}

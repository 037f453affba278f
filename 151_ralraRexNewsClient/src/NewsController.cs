/*
 * Controller behind the news list grid. It supplies the edit form, loads a NEWS through NEWS_BL by
 * the Guid of the selected row (or creates an empty one for a new entry), and saves it back
 * through the same NEWS_BL. Records are never locked, and every news item can be modified.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.ReplicationInfo;
using ralraRex.News.Server;

namespace ralraRex.News.Client
{
    /// <summary>
    /// Правка новостей из списка новостей. Выбирать аптеки, для которых новость, можно только в
    /// центральном офисе (узле репликации, который рассылает новости).
    /// </summary>
    public class NewsController : BaseObjectController
    {
        private readonly NEWS_BL bl = new NEWS_BL();
        /// <summary>
        /// Null until IsReplicationCenter is first read. After that it holds the cached answer for
        /// the lifetime of this controller.
        /// </summary>
        private bool? isReplicationCenter;

        public NewsController(IGridController gridController)
            : base(gridController)
        {
        }

        public override BaseForm EditForm
        {
            get { return new NewsForm(); }
        }

        public override bool CanNavigate
        {
            // Navigation is possible only when the controller was built over a grid.
            get { return GridController != null; }
        }

        public override bool Lockable
        {
            get { return false; }
        }

        public override string LockResourceCode
        {
            get { return "NEWS"; }
        }

        /// <summary>Эта база - центр репликации (узнаётся один раз).</summary>
        public bool IsReplicationCenter
        {
            get
            {
                // The replication configuration is queried only on the first read. Because each
                // grid action creates a new controller, this happens at most once per edit.
                if (!isReplicationCenter.HasValue)
                    isReplicationCenter = ReplicationInfo.IsReplConfigSelfIsCenter();
                return isReplicationCenter.Value;
            }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return true;
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // A new item, or a missing row item, gets an unsaved NEWS without calling the server.
            if (editMode == EEditMode.New || dataRowItem == null)
                return new NEWS();
            // Existing news is looked up by the Guid of the selected grid row.
            return bl.Load(dataRowItem.Guid);
        }

        public override void Save(IBusinessObject item)
        {
            // The cast requires the edited object to be a NEWS, which holds for objects produced
            // by Load.
            bl.Save((NEWS)item);
        }
    }
}

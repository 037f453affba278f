/*
 * Wraps a SYS_MESSAGE together with a sort order derived from its CATEGORY via
 * SysMessageCategoriesHelper. The constructor sets the message first and then computes the order.
 */
using System;
using ralraRex.BusinessObjects;

namespace ralraRex.Client.Core.SysMessages
{
    /// <summary>
    /// Сообщения
    /// </summary>
    public class SysMessageWithSortOrder
    {
        #region Constructors

        public SysMessageWithSortOrder(SYS_MESSAGE sysMessage)
        {
            if (sysMessage == null)
            {
                throw new ArgumentNullException("sysMessage");
            }
            SysMessage = sysMessage;
            // The sort order is computed once here. Assigning a new SysMessage later does not
            // recompute it unless UpdateSortOrder is called.
            UpdateSortOrder(sysMessage);
        }

        #endregion

        #region Properties

        public SYS_MESSAGE SysMessage { get; set; }

        /// <summary>
        /// SORT_ORDER stays 0, or keeps its previous value, when the category is not found.
        /// </summary>
        public Int32 SORT_ORDER { get; private set; }

        public String NAME
        {
            get { return SysMessage.NAME; }
        }

        #endregion

        public void UpdateSortOrder(SYS_MESSAGE sysMessage)
        {
            if (sysMessage == null)
            {
                throw new ArgumentNullException("sysMessage");
            }
            var categoryFieldName = sysMessage.CATEGORY;
            var categoryInfo = SysMessageCategoriesHelper.Instance.GetCategoryInfoByFieldName(categoryFieldName);
            if (categoryInfo != null)
            {
                // The second item of the category info is used as the sort order.
                SORT_ORDER = categoryInfo.Item2;
            }
        }
    }
}

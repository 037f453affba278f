/*
 * Decides whether the goods name may be edited, and picks the lock image and tooltip to show for
 * it. Init stores the edit mode, loads the name-edit locks for the goods' global ID from the goods
 * business logic, then calls Check. Check resets everything to a fully locked default and
 * recomputes the three exposed properties. Clone and add modes always allow editing, and edit mode
 * derives the outcome from the loaded locks and the current user's admin flag. Any other mode
 * keeps the locked default, and the properties hold meaningful values only after Init.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;
using System.Drawing;
using ralraRex.Dictionary.Server;
using ralraRex.Common;
using ralraRex.Interfaces;
using ralraRex.MetaData.Client;
using EEditMode = ralraRex.Interfaces.EEditMode;
namespace ralraRex.Dictionary.Client.Goods
{
    class GoodsAccessPolicy
    {
        /// <summary>
        /// Possible outcomes for the name field; in edit mode CheckForEditNameOfGoods picks one.
        /// </summary>
        private enum ELockTypeForEditNameOfGoods
        {
            CanEditAllUser, // редактирование разрешено всем
            CanEditSelfAsAdminUser, // редактирование разрешено для текущего пользователя, являющимся администратором
            CanNotEditSelfAsNotAdminUser, // запрещено текущему пользователю, но разрешено администратору
            CanNotEditAllUser // запрещено
        }
        /// <summary>
        /// Replaced by Init; each lock supplies a DESCRIPTION for the tooltip and an IsAdminEnabled
        /// flag for the admin override.
        /// </summary>
        private List<LOCKS_FOR_EDIT_NAME_OF_GOODS> mLockTextForEditNameOfGoods = new List<LOCKS_FOR_EDIT_NAME_OF_GOODS>();
        private ELockTypeForEditNameOfGoods mLockTypeForEditNameOfGoods;

        private Image mLockImage;
        private bool mIsNameOfGoodsReadOnly;
        private string mToolTip;

        private EEditMode mEditMode { get; set; }

        public bool IsNameOfGoodsReadOnly
        {
            get { return mIsNameOfGoodsReadOnly; }
        }

        public Image EditStatusImage
        {
            get { return mLockImage; }
        }

        public string ToolTip
        {
            get { return mToolTip; }
        }

        public void Init(GOODS aGoods, EEditMode aEditMode)
        {
            mEditMode = aEditMode;
            GOODS_BL bl = (GOODS_BL)ralraRex.Common.BLProvider.Instance.GetBL(typeof(GOODS_BL));
            mLockTextForEditNameOfGoods = bl.GetLocksForEditNameOfGoods(aGoods.ID_GOODS_GLOBAL);
            // Check reads both the mode and the locks, so it must run after they are assigned.
            Check();
        }
        private void Check()
        {
            // Locked defaults, kept for any edit mode the switch below does not handle.
            mLockTypeForEditNameOfGoods = ELockTypeForEditNameOfGoods.CanNotEditAllUser;
            mLockImage = Properties.Resources.EditDisabled;
            mIsNameOfGoodsReadOnly = true;
            mToolTip = "";
            switch (mEditMode)
            {
                case EEditMode.EM_CLONE:
                case EEditMode.EM_ADD:
                    mLockTypeForEditNameOfGoods = ELockTypeForEditNameOfGoods.CanEditAllUser;
                    mLockImage = Properties.Resources.EditEnabled;
                    mIsNameOfGoodsReadOnly = false;
                    mToolTip = "";
                    break;
                case EEditMode.EM_EDIT:
                    mLockTypeForEditNameOfGoods = CheckForEditNameOfGoods();

                    // The tooltip lists every lock description, one per line; with no locks it is
                    // an empty string.
                    var stringArray = mLockTextForEditNameOfGoods.Select(t => t.DESCRIPTION).ToArray();
                    mToolTip = String.Join("\n", stringArray);

                    switch (mLockTypeForEditNameOfGoods)
                    {
                        case ELockTypeForEditNameOfGoods.CanNotEditAllUser:
                            mIsNameOfGoodsReadOnly = true;
                            mLockImage = Properties.Resources.EditDisabled;
                            break;
                        case ELockTypeForEditNameOfGoods.CanEditSelfAsAdminUser:
                            mIsNameOfGoodsReadOnly = false;
                            mLockImage = Properties.Resources.EditEnabledAsAdminGreen;
                            break;
                        case ELockTypeForEditNameOfGoods.CanNotEditSelfAsNotAdminUser:
                            mIsNameOfGoodsReadOnly = true;
                            mLockImage = Properties.Resources.EditEnabledAsAdminRed;
                            // Non-admins see an explanation first, then a blank line, then the
                            // lock list.
                            mToolTip = "Внесение изменений в наименование товара запрещено для вашей роли.\n" +
                                        "Для внесения изменений обратитесь к администратору.\n\n" + mToolTip;
                            break;
                        case ELockTypeForEditNameOfGoods.CanEditAllUser:
                            mIsNameOfGoodsReadOnly = false;
                            mLockImage = Properties.Resources.EditEnabled;
                            break;
                    }
                    break;
            }
        }
        // Проверка для редактирования наименования товара (по мультиблокировке)
        private ELockTypeForEditNameOfGoods CheckForEditNameOfGoods()
        {
            // A single lock that admins may not override blocks everyone, whatever the other locks
            // allow; for example, one admin-enabled lock plus one that is not gives
            // CanNotEditAllUser.
            if (mLockTextForEditNameOfGoods.Any(a => a.IsAdminEnabled == false))
            {
                return ELockTypeForEditNameOfGoods.CanNotEditAllUser;
            }
            // Reaching here means every lock is admin-overridable, so a non-empty list makes the
            // result depend only on the current user's admin flag.
            if (mLockTextForEditNameOfGoods.Count > 0)
            {
                bool isAdmin = SecurityContextEx.Context.User.Is_admin;
                if (!isAdmin)
                {
                    return ELockTypeForEditNameOfGoods.CanNotEditSelfAsNotAdminUser;
                }
                return ELockTypeForEditNameOfGoods.CanEditSelfAsAdminUser;
            }
            // No locks at all means anyone may edit the name.
            return ELockTypeForEditNameOfGoods.CanEditAllUser;
        }
    }
}

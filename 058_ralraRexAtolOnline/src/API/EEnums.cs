/*
 * Maps a status string to the numeric state ID stored in the database: none gives 0, wait 1, done
 * 2 and fail 3.
 */
using ralraRex.Common.EnumConverters;
using System;

namespace ralraRex.AtolOnline.API
{
    public static class EEnums
    {
        /// <summary>
        /// Для идентификации статуса в базе
        /// </summary>
        public static int GetStateID(String status)
        {
            // Any other string falls through to 0, the same as none. That includes null and a
            // different casing such as Done.
            int result = 0;
            if (status == EStatus.none.ToString())
            {
                result = 0;
            }
            else if (status == EStatus.fail.ToString())
            {
                result = 3;
            }
            else if (status == EStatus.wait.ToString())
            {
                result = 1;
            }
            else if (status == EStatus.done.ToString())
            {
                result = 2;
            }

            return result;
        }
    }
}

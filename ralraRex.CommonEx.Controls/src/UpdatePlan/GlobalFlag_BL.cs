using System;
using System.Data.SqlClient;

namespace ralraRex.CommonEx.UpdatePlan
{
    /// <summary>
    /// Общие флаги базы данных в таблице GLOBAL_FLAG: флаг поднят, пока его срок (DATE_EXPIRE) не
    /// истёк или пока его не сбросили.
    /// </summary>
    public class GlobalFlag_BL
    {
        private static readonly GlobalFlag_BL instance = new GlobalFlag_BL();

        private GlobalFlag_BL()
        {
        }

        public static GlobalFlag_BL Instatnce
        {
            get { return instance; }
        }

        /// <summary>Поднят ли флаг (и не истёк ли его срок).</summary>
        public bool CheckLocked(GlobalFlagType flag)
        {
            using (SqlConnection connection = UpdatePlan_BL.Open())
            {
                object count = UpdatePlan_BL.Command(connection,
                    "IF OBJECT_ID('dbo.GLOBAL_FLAG') IS NULL SELECT 0 ELSE SELECT COUNT(*) FROM dbo.GLOBAL_FLAG WHERE FLAG = @FLAG AND DATE_EXPIRE > GETDATE()",
                    "@FLAG", flag.ToString()).ExecuteScalar();
                return Convert.ToInt32(count) > 0;
            }
        }

        /// <summary>Поднимает флаг на minutes минут (поднятый - продлевает).</summary>
        public void SetFlag(GlobalFlagType flag, int minutes)
        {
            using (SqlConnection connection = UpdatePlan_BL.Open())
            {
                UpdatePlan_BL.Command(connection,
                    "UPDATE dbo.GLOBAL_FLAG SET DATE_EXPIRE = DATEADD(MINUTE, @MINUTES, GETDATE()) WHERE FLAG = @FLAG " +
                    "IF @@ROWCOUNT = 0 INSERT INTO dbo.GLOBAL_FLAG (FLAG, DATE_EXPIRE) VALUES (@FLAG, DATEADD(MINUTE, @MINUTES, GETDATE()))",
                    "@FLAG", flag.ToString(), "@MINUTES", minutes).ExecuteNonQuery();
            }
        }

        /// <summary>Сбрасывает флаг.</summary>
        public void ResetFlag(GlobalFlagType flag)
        {
            using (SqlConnection connection = UpdatePlan_BL.Open())
            {
                UpdatePlan_BL.Command(connection, "DELETE FROM dbo.GLOBAL_FLAG WHERE FLAG = @FLAG", "@FLAG", flag.ToString()).ExecuteNonQuery();
            }
        }
    }
}

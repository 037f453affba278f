/*
 * Describes one marketing event of a contract (ID_CONTRACT) with its period, plan amount, type IDs
 * and bonus threshold settings, plus the script for a #T staging table that lists the properties
 * in the same order. Decimal properties land in money columns, bools in bit columns and nullable
 * ints in int NULL columns.
 */
using System;



namespace ralraRex.Replication.Domain.GARRONEX
{
    public class GARRONEX_MARKETING_EVENT : IBaseRepl2Entity
    {
        public int ID { get; set; }
        public int ID_CONTRACT { get; set; }
        public string CODE { get; set; }
        public string NAME { get; set; }
        public int ID_CLASSIFIER_TYPE { get; set; }
        public int ID_EVENT_TYPE { get; set; }
        public int ID_EVENT_STATE { get; set; }
        /// <summary>
        /// DATE_FROM and DATE_TO are required; an unset DateTime keeps its default value, which is
        /// below the range of SQL Server datetime, so the insert would fail.
        /// </summary>
        public System.DateTime DATE_FROM { get; set; }
        public System.DateTime DATE_TO { get; set; }
        /// <summary>
        /// AMOUNT_PLAN and every percent field go to money, which keeps four decimal places; a
        /// percent of 12.5 is stored as 12.5000, and digits beyond the fourth are not kept.
        /// </summary>
        public decimal AMOUNT_PLAN { get; set; }
        public string DESCRIPTION { get; set; }
        public bool DELETED { get; set; }
        public System.Nullable<int> ID_UNIT_MEMBER { get; set; }
        public System.Nullable<int> ID_AMOUNT_PLAN_TYPE { get; set; }
        public System.Guid GID { get; set; }
        public System.Nullable<System.DateTime> DATE_MODIFIED { get; set; }
        public System.Nullable<int> ID_UNIT_PROVISOR { get; set; }
        public int ID_MEMBER_TYPE { get; set; }
        public bool EXTEND_DEPARTMENTS { get; set; }
        public int ID_GOODS_COMPLETED_TYPE { get; set; }
        /// <summary>
        /// Each HAVE_MIN and HAVE_MAX flag sits beside its percent value, and both columns are NOT
        /// NULL, so a percent is stored even when its flag is false.
        /// </summary>
        public bool BONUS_LIMITED { get; set; }
        public decimal FULL_BONUS_THRESHOLD_PERCENT { get; set; }
        public bool HAVE_MIN_BONUS_THRESHOLD { get; set; }
        public decimal MIN_BONUS_THRESHOLD_PERCENT { get; set; }
        public bool HAVE_MAX_BONUS_THRESHOLD { get; set; }
        public decimal MAX_BONUS_THRESHOLD_PERCENT { get; set; }
        public decimal DEFLATOR_PERCENT { get; set; }
        public decimal INFLATOR_PERCENT { get; set; }

        public static new string GetTempTableScript()
        {
            return
            @"CREATE TABLE #T
            (
                [ID] [int] NOT NULL,
	            [ID_CONTRACT] [int] NOT NULL,
	            [CODE] [nvarchar](50) NOT NULL,
	            [NAME] [nvarchar](50) NOT NULL,
	            [ID_CLASSIFIER_TYPE] [int] NOT NULL,
	            [ID_EVENT_TYPE] [int] NOT NULL,
	            [ID_EVENT_STATE] [int] NOT NULL,
	            [DATE_FROM] [datetime] NOT NULL,
	            [DATE_TO] [datetime] NOT NULL,
	            [AMOUNT_PLAN] [money] NOT NULL,
	            [DESCRIPTION] [nvarchar](255) NOT NULL,
	            [DELETED] [bit] NOT NULL,
	            [ID_UNIT_MEMBER] [int] NULL,
	            [ID_AMOUNT_PLAN_TYPE] [int] NULL,
	            [GID] [uniqueidentifier] NOT NULL,
	            [DATE_MODIFIED] [datetime] NULL,
                [ID_UNIT_PROVISOR] [int] NULL,
                [ID_MEMBER_TYPE] [int] NOT NULL,
                [EXTEND_DEPARTMENTS] [bit] NOT NULL,
                [ID_GOODS_COMPLETED_TYPE] [int] NOT NULL,
                [BONUS_LIMITED] [bit] NOT NULL,
                [FULL_BONUS_THRESHOLD_PERCENT] [money] NOT NULL,
                [HAVE_MIN_BONUS_THRESHOLD] [bit] NOT NULL,
                [MIN_BONUS_THRESHOLD_PERCENT] [money] NOT NULL,
                [HAVE_MAX_BONUS_THRESHOLD] [bit] NOT NULL,
                [MAX_BONUS_THRESHOLD_PERCENT] [money] NOT NULL,
                [DEFLATOR_PERCENT] [money] NOT NULL,
                [INFLATOR_PERCENT] [money] NOT NULL 
            )";
        }
    }
}

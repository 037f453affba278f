/*
 * Maps a SqlParamRule value to the SQL keyword that joins conditions in a query: And gives AND, Or
 * gives OR and AndNot gives AND NOT.
 */
using System;
using ralraRex.Interfaces;

namespace ralraRex.Common.Params
{
	public class SqlParamRuleConverter
	{
        /// <summary>
        /// Конвертирует правило в строку для выборки из БД.
        /// </summary>
        /// <returns></returns>
        public static string ConvertToString(SqlParamRule rule)
        {
            switch (rule)
            {
                case SqlParamRule.And:
                    {
                        return "AND";
                    }                    
                case SqlParamRule.Or:
                    {
                        return "OR";
                    }                    
                case SqlParamRule.AndNot:
                    {
                        return "AND NOT";
                    }                    
                // Any other rule value yields an empty string, so the caller gets no connective
                // instead of an exception.
                default:
                    {
                        return String.Empty;
                    }
            }
        }	
	}
}

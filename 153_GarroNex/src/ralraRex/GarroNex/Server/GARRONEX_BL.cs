/*
 * Server-side checks for GarroNex data, each running a short SQL script that returns a single bit.
 * Every script first tests that its tables exist, so a database without the module returns 0
 * instead of failing. Nothing is cached; each property read runs its query again.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.GarroNex.Server
{
	internal class GARRONEX_BL : ServerComponent
	{
		public GARRONEX_BL()
		{

		}

		/// <summary>
		/// Yields 1 only when PROD_UPDATE exists and has at least one row. On any error the
		/// exception is logged and true is returned, so a failed check still lets IsInstalled treat
		/// the module as present.
		/// </summary>
		public static bool IsGarroNexInstalled
		{
			get
			{
				try
				{
					return Utils.GetBool(CustomDataService.ExecText(
							   @"declare @result bit
set @result = 0

if object_id('dbo.PROD_UPDATE') is not null
begin
    if exists(select * from dbo.PROD_UPDATE)
    begin
        set @result = 1
    end
end

select @result").AsScalar());
				}
				catch (System.Exception ex)
				{
					Logger.ErrorException("Ошибка при проверке наличия установленного модуля ФД", ex);
				}

				return true;
			}
		}

		/// <summary>
		/// Yields 1 when GARRONEX_MARKETING_EVENT exists and is not empty. Unlike the install
		/// check, any error yields false, so the menu entry is hidden.
		/// </summary>
		public static bool HasGarroNexMarketingData
		{
			get
			{
				try
				{
					return Utils.GetBool(CustomDataService.ExecText(
							   @"declare @result bit
set @result = 0

if object_id('dbo.GARRONEX_MARKETING_EVENT') is not null
begin
    if exists(select * from dbo.GARRONEX_MARKETING_EVENT)
    begin
        set @result = 1
    end
end

select @result").AsScalar());
				}
				catch (System.Exception)
				{
					return false;
				}
			}
		}

        /// <summary>
        /// Both tables must exist, and at least one item must be undeleted and joined to an
        /// undeleted discount. A deleted discount therefore hides even its live items. Any error
        /// yields false.
        /// </summary>
        public static bool HasGarroNexCompensatedDiscount
        {
            get
            {
                try
                {
                    return Utils.GetBool(CustomDataService.ExecText(
                                   @"declare @result bit
                                        set @result = 0
                    
                                        if (object_id('dbo.GARRONEX_COMPENSATED_DISCOUNT_ITEM') is not null and
                                            object_id('dbo.GARRONEX_COMPENSATED_DISCOUNT') is not null)
                                        begin
                    		                if exists(select DI.ID_ITEM FROM dbo.GARRONEX_COMPENSATED_DISCOUNT_ITEM DI
                    		                         INNER JOIN dbo.GARRONEX_COMPENSATED_DISCOUNT CD ON DI.ID_DISCOUNT = CD.ID_DISCOUNT WHERE DI.DELETED=0 AND CD.DELETED=0)
                                                begin
                                                        set @result = 1
                                                end
                                        end
                    
                                        select @result").AsScalar());
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
        }
	}
}

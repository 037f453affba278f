/*
 * Builds a plain-text acquiring report for a pinpad type, either for one cash session or for one
 * cash register. Both GetReport overloads run a report procedure through MultiServerBL.Exec and
 * hand the resulting DataSet to GenerateReport. That method reads department and register details
 * from the second table and cheque rows from the first, then writes one line per sale or return
 * followed by sale, return and net totals.
 */
using ralraRex.CommonEx;
using System;
using System.Data;
using System.Text;

namespace ralraRex.ARMPinpad
{
	public static class PinpadExtension
	{
        public static string GetReport(this IPinpad obj, PinpadType pinpadType, Guid idCashSessionGlobal)
        {
            // The session id and pinpad type are placed in quotes inside the SQL text; the pinpad
            // type is inserted by its enum name.
            DataSet ds = MultiServerBL.Exec(
               $"exec USP_GET_INTERNET_AQUIRING_REPORT_BY_CASH_SESSION '{idCashSessionGlobal}', '{pinpadType}'");
            return GenerateReport(ds, pinpadType);
        }

        public static string GetReport(this IPinpad obj, PinpadType pinpadType, long idCashRegister)
        {
            // Here both values are inserted unquoted: the register id as a number and the pinpad
            // type by its enum name.
            DataSet ds = MultiServerBL.Exec(
               $"exec dbo.USP_GET_INTERNET_AQUIRING_REPORT {idCashRegister}, {pinpadType}");
            return GenerateReport(ds, pinpadType);
        }

        static string GenerateReport(DataSet ds, PinpadType pinpadType)
        {
            decimal salSum = 0m;
            decimal retSum = 0m;
            decimal cashTotal = 0m;

            // The second table must have at least one row; its first row supplies FULL_NAME, NAME
            // and NUMBER_CASH_REGISTER.
            string department = ds.Tables[1].Rows[0]["FULL_NAME"].ToString();
            string departmentName = ds.Tables[1].Rows[0]["NAME"].ToString();
            string cashNumber = ds.Tables[1].Rows[0]["NUMBER_CASH_REGISTER"].ToString();

            var outInfo = new StringBuilder();
            outInfo.AppendLine(GetReportName(pinpadType));
            outInfo.AppendLine("***");
            
            // The department line prefers FULL_NAME and falls back to NAME when FULL_NAME is empty
            // or whitespace.
            if (!String.IsNullOrWhiteSpace(department))
            {
                outInfo.AppendFormat("Название аптеки: {0}{1}", department, Environment.NewLine);
            }
            else
            {
                outInfo.AppendFormat("Название аптеки: {0}{1}", departmentName, Environment.NewLine);
            }

            outInfo.AppendFormat("Номер ККМ: {0}{1}", cashNumber, Environment.NewLine);
            outInfo.AppendLine("***");

            DataTable data = ds.Tables[0];
            foreach (DataRow row in data.Rows)
            {
                decimal summ = Convert.ToDecimal(row["SUMM"]);
                string type = row["CHEQUE_TYPE"].ToString();
                string date = row["DATE_CHEQUE"].ToString();

                // Only CHEQUE_TYPE values SALE and RETURN are printed and summed; other types are
                // skipped. For example sales of 100.50 and 20.00 and one return of 20.00 give
                // totals of 120.50 and 20.00 and a net of 100.50.
                if (type == "SALE")
                {
                    outInfo.AppendFormat("Продажа: {0} на сумму {1:0.00}{2}", date, summ, Environment.NewLine);
                    salSum += summ;
                }

                if (type == "RETURN")
                {
                    outInfo.AppendFormat("Возврат: {0} на сумму {1:0.00}{2}", date, summ, Environment.NewLine);
                    retSum += summ;
                }
            }

            // применяю вычисление, что бы избежать ошибки округления получаемых в датасете значений
            cashTotal = salSum - retSum;

            outInfo.AppendLine("***");
            outInfo.AppendFormat("Продажа всего: {0:0.00}{1}", salSum, Environment.NewLine);
            outInfo.AppendFormat("Возврат всего: {0:0.00}{1}", retSum, Environment.NewLine);
            outInfo.AppendLine("***");
            outInfo.AppendFormat("Итого: {0:0.00}{1}", cashTotal, Environment.NewLine);

            return outInfo.ToString();
        }

        static string GetReportName(PinpadType pinpadType)
        {
            string name = String.Empty;
            
            // Types other than the two listed get an empty name, so the report then starts with a
            // blank line.
            switch (pinpadType)
            {
                case PinpadType.SberQR:
                    name = "Отчет по эквайрингу Сбербанк QR";
                    break;
                case PinpadType.GardeliaInternetOrder:
                    name = "Отчет по оплатам картой онлайн";
                    break;
                default:
                    break;
            }

            return name;
        }
	}
}

using System;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Request.Calculation.BusinessObjects;
using ralraRex.Request.Calculation.Server;

namespace ralraRex.Request.Calculation.Client
{
    /// <summary>
    /// Расчёт потребности по шаблону для автозаказа: новый расчёт из шаблона (CopyTo), расчёт
    /// потребности с параметрами (процедура расчёта, затем параметры, которые считают сами) и
    /// сохранение.
    /// </summary>
    public class RequestCalculationTemplateController
    {
        private readonly REQUEST_CALCULATION_BL _bl = new REQUEST_CALCULATION_BL();

        /// <summary>
        /// Расчёт строки; при копировании (CopyTo) - новый расчёт (номер и дата нового документа)
        /// с контрагентом, складом, комментарием и параметрами шаблона.
        /// </summary>
        public REQUEST_CALCULATION Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            REQUEST_CALCULATION template = _bl.Load(dataRowItem.Guid);
            if (editMode != EEditMode.CopyTo)
                return template;

            REQUEST_CALCULATION copy = _bl.Load(Guid.Empty);
            if (copy.ID_REQUEST_CALCULATION == Guid.Empty)
                copy.ID_REQUEST_CALCULATION = Guid.NewGuid();
            if (copy.DOC_DATE == DateTime.MinValue)
                copy.DOC_DATE = DateTime.Now;
            copy.ID_CONTRACTOR = template.ID_CONTRACTOR;
            copy.ID_CONTRACTOR_GLOBAL = template.ID_CONTRACTOR_GLOBAL;
            copy.CONTRACTOR_NAME = template.CONTRACTOR_NAME;
            copy.REQUEST_STORE = template.REQUEST_STORE;
            copy.COMMENT = template.COMMENT;
            copy.PARAMETERS = template.PARAMETERS;
            copy.IS_TEMPLATE = template.IS_TEMPLATE;
            return copy;
        }

        /// <summary>
        /// Считает потребность расчёта по параметрам на текущую дату; сообщения параметров, которые
        /// считают сами (ICalculatableParam), собираются в warning (пусто - замечаний нет).
        /// </summary>
        public void CalcNeeds(REQUEST_CALCULATION request, RequestCalculationParams parameters, out string warning)
        {
            _bl.CalcNeeds(request, parameters, request.ID_CONTRACTOR, DateTime.Now);
            warning = CalculateParams(request, parameters);
        }

        /// <summary>
        /// Сообщения параметров-расчётов по строкам, пустые пропускаются.
        /// </summary>
        public static string CalculateParams(REQUEST_CALCULATION request, RequestCalculationParams parameters)
        {
            string warning = string.Empty;
            foreach (IRequestParam param in parameters.Parameters)
            {
                ICalculatableParam calculatable = param as ICalculatableParam;
                if (calculatable == null)
                    continue;
                string message;
                calculatable.Calculate(request, out message);
                if (!string.IsNullOrEmpty(message))
                    warning += (warning.Length > 0 ? Environment.NewLine : string.Empty) + message;
            }
            return warning;
        }

        public void Save(REQUEST_CALCULATION request)
        {
            if (!_bl.Save(request))
                throw new Exception("Расчёт потребности не сохранён");
        }
    }
}

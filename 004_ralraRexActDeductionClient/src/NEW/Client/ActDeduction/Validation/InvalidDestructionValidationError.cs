using System;
using System.Text.RegularExpressions;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.Client.Core.Constants;
using ralraRex.CommonEx.Base.Validation;


namespace ralraRex.ActDeduction.Client.NEW.Client.ActDeduction.Validation
{
    /// <summary>
    /// Класс используется для отображения в документе Акт списания ошибки о том, что для данного документа
    /// не заполнен ряд реквизитов передачи на уничтожение.
    /// </summary>
    public class InvalidDestructionValidationError : BaseValidationError
    {
        private static readonly RegexOptions regexOptions = 
            RegexOptions.IgnoreCase | RegexOptions.Compiled;
        private static readonly Regex rgGuid = 
            new Regex(@"[0-9A-F]{8}(-[0-9A-F]{4}){3}-[0-9A-F]{12}", regexOptions);
        
        /// <summary>
        /// Конструктор класса InvalidDestructionValidationError инициализирует
        /// сообщение результатом работы метода Validate
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="validationSettings"></param>
        public InvalidDestructionValidationError(ACT_DEDUCTION obj, ActDeductionValidationSettings validationSettings)
        {
            _message = Validate(obj, validationSettings);
        }

        public static string Validate(ACT_DEDUCTION obj, ActDeductionValidationSettings validationSettings)
        {
            // Destruction details are required only for the OUT and DEL operations; any other
            // value, including null, passes with no message.
            if (obj.KIZ_DESTRUCTION_OP != "OUT" && obj.KIZ_DESTRUCTION_OP != "DEL")
                return null;

            // Any single failing condition yields the same message, so the user is not told which
            // field is missing. The act number, act date and method are checked only when their
            // settings are on.
            if (obj.ID_KIZ_MOVE_DESTRUCTION_CONTRACTOR == Guid.Empty 
                || obj.ID_KIZ_DESTRUCTION_TYPE == 0 
                || String.IsNullOrWhiteSpace(obj.KIZ_MOVE_DESTRUCTION_DOC_NUM) 
                || obj.KIZ_MOVE_DESTRUCTION_DOC_DATE == DateTime.MinValue
                || CheckDestructionActNumberIsInvalid(obj, validationSettings)
                || CheckDestructionDateIsInvalid(obj, validationSettings)
                || CheckDestructionMethodIsInvalid(obj, validationSettings)
                || CheckMoveDestructionFiasAoGuidIsInvalid(obj.KIZ_MOVE_DESTRUCTION_FIAS_AOGUID))
            {
                return "Не внесены реквизиты для передачи на уничтожение";
            }
            return null;
        }

        /// <summary>
        /// An empty or whitespace address ID is invalid. Otherwise exactly one GUID-shaped match is
        /// required. The pattern is unanchored, so surrounding text is allowed, but a string
        /// holding two GUIDs fails.
        /// </summary>
        private static bool CheckMoveDestructionFiasAoGuidIsInvalid(string g)
        {
            if (!String.IsNullOrWhiteSpace(g))
            {
                MatchCollection m = rgGuid.Matches(g);
                if (m.Count == 1)
                {
                    return false;
                }
                return true;
            }
            return true;
        }

        private static bool CheckDestructionDateIsInvalid(ACT_DEDUCTION obj, ActDeductionValidationSettings validationSettings)
        {
            // This applies only when the DestrDate setting is on.
            return validationSettings.DestrDate
                   && obj.KIZ_MOVE_DESTRUCTION_ACT_DATE == DateTime.MinValue;
        }

        private static bool CheckDestructionMethodIsInvalid(ACT_DEDUCTION obj, ActDeductionValidationSettings validationSettings)
        {
            return validationSettings.DestrMethod
                   && obj.ID_KIZ_DESTRUCTION_METHOD == 0;
        }

        private static bool CheckDestructionActNumberIsInvalid(ACT_DEDUCTION obj, ActDeductionValidationSettings validationSettings)
        {
            // This applies only when the DestrActNum setting is on.
            return validationSettings.DestrActNum
                   && String.IsNullOrWhiteSpace(obj.KIZ_MOVE_DESTRUCTION_ACT_NUM);
        }
    }
}

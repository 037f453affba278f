/*
 * Runs KIZ item checks in the order they were added and folds their results into one. Both
 * Validate overloads map every check over the item, the second passing a property name through,
 * and hand the results to Combine. Combine joins the non-blank messages with line breaks and picks
 * Error if any of those came from an error, otherwise Warning. When every check passes, the
 * combined message is empty, so the result reports IsValid.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Набор проверок КИЗ, выполняемых по порядку. Сообщения всех проверок объединяются;
    /// результат - ошибка, если хотя бы одна проверка дала ошибку с сообщением, иначе предупреждение.
    /// </summary>
    public class KizItemValidationOrder
    {
        /// <summary>
        /// Holds no nulls, because the constructor and Add both drop them.
        /// </summary>
        readonly List<IKizItemValidation> _validations = new List<IKizItemValidation>();

        /// <summary>
        /// A null array leaves the order empty rather than throwing.
        /// </summary>
        public KizItemValidationOrder(params IKizItemValidation[] validations)
        {
            if (validations == null)
                return;

            foreach (var validation in validations)
                Add(validation);
        }

        public IEnumerable<IKizItemValidation> Validations
        {
            // ToArray returns a copy, so callers cannot change the checks through this property.
            get { return _validations.ToArray(); }
        }

        public void Add(IKizItemValidation validation)
        {
            if (validation != null)
                _validations.Add(validation);
        }

        public KizItemValidation Validate(KizItem kizItem)
        {
            return Combine(_validations.Select(x => x.Validate(kizItem)));
        }

        public KizItemValidation Validate(KizItem kizItem, string propertyName)
        {
            return Combine(_validations.Select(x => x.Validate(kizItem, propertyName)));
        }

        static KizItemValidation Combine(IEnumerable<KizItemValidation> results)
        {
            var messages = new List<string>();
            var isError = false;
            foreach (var result in results)
            {
                // A null or passed result adds neither a message nor error weight, so an error
                // result with a blank message does not make the whole result an error.
                if (result == null || result.IsValid)
                    continue;

                messages.Add(result.Message);
                // Example: a warning "A" and an error "B" give an Error whose message is "A", a
                // line break, then "B".
                isError |= result.ValidationType == EKizItemValidationType.Error;
            }

            var message = string.Join(Environment.NewLine, messages);
            return isError ? KizItemValidation.Error(message) : KizItemValidation.Warning(message);
        }
    }
}

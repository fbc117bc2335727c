/*
 * Runs FluentValidation validators and turns their results into ValidationResultDto objects for
 * the view models. The generic Validate extension runs any validator, and the ISetEventDetails
 * overload supplies a new EventDetailsValidator on each call. ToModel turns each failure into a
 * ValidationErrorDto.
 */
using System.Collections.Generic;
using System.Linq;
using Countdown.Mobile.Core.ViewModels.DataTransferObjects;
using FluentValidation;
using FluentValidation.Results;

namespace Countdown.Mobile.Core.ViewModels.Validation
{
    public static class Controller
    {
        internal static ValidationResultDto Validate<T>(this T view, AbstractValidator<T> validator)
        {
            var validation = validator.Validate(view);
            // The result carries the validity flag together with the converted failures.
            return new ValidationResultDto(validation.IsValid, ToModel(validation.Errors));
        }

        internal static ValidationResultDto Validate(this ISetEventDetails view)
        {
            return view.Validate(new EventDetailsValidator());
        }

        /// <summary>
        /// Returns an empty list when errors is null or empty, so callers never receive null.
        /// </summary>
        internal static IEnumerable<ValidationErrorDto> ToModel(IList<ValidationFailure> errors, string overridePropertyName = null)
        {
            var result = new List<ValidationErrorDto>();

            // Picks the override name when it is non-empty, otherwise the failure's own name: with
            // override "Title", a failure on "EventTitle" is reported as "Title".
            var propertyFunc = new System.Func<string, string, string>(
                    (n, or) => string.IsNullOrEmpty(or) ? n : or);

            if (errors != null && errors.Any())
            {
                result.AddRange(errors.Select(validationFailure =>
                                                  new ValidationErrorDto(
                                                      propertyFunc(validationFailure.PropertyName, overridePropertyName),
                                                      validationFailure.ErrorMessage)));
            }
                            
            return result;
        }
    }
}

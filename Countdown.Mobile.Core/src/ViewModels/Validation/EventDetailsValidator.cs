/*
 * Defines the rules an ISetEventDetails must pass before an event can be saved.
 */
using Countdown.Mobile.Core.Localisation;
using FluentValidation;

namespace Countdown.Mobile.Core.ViewModels.Validation
{
    public class EventDetailsValidator : AbstractValidator<ISetEventDetails>
    {
        public EventDetailsValidator()
        {
            // The title must be neither null nor empty, and both checks report the same TitleEmpty
            // message.
            RuleFor(model =>
                        model.EventTitle)
                .NotEmpty()
                .WithMessage(Strings.TitleEmpty)
                .NotNull()
                .WithMessage(Strings.TitleEmpty);

            // The date and time are checked only for being present; their values are not checked.
            RuleFor(model =>
                        model.EventDate)
                .NotNull()
                .WithMessage(Strings.DateEmpty);

            RuleFor(model =>
                        model.EventTime)
                .NotNull()
                .WithMessage(Strings.TimeEmpty);
        }
    }
}

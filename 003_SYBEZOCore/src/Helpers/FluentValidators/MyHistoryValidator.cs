using System.Composition;
using FluentValidation;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.ViewModels;

namespace SYBEZO.Core.Helpers.FluentValidators
{
    /// <summary>
    /// The filter's date range must not start after it ends; the days are compared, not the times.
    /// </summary>
    [Export(typeof(IMyHistoryValidator))]
    public class MyHistoryValidator : AbstractValidator<MyHistoryPageVM>, IMyHistoryValidator
    {
        [ImportingConstructor]
        public MyHistoryValidator(IAppResourceManager resources)
        {
            RuleFor(vm => vm.FromDate)
                .Must((vm, fromDate) => fromDate.Date <= vm.ToDate.Date)
                .WithMessage(x => resources.GetString("StartDateAfterEndDate"));
        }
    }
}

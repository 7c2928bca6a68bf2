using Acr.UserDialogs;
using FluentValidation;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Interfaces;

namespace SYBEZO.Core.Mvvm
{
    /// <summary>
    /// A view model checked by its FluentValidation validator before it sends anything.
    /// </summary>
    public class BaseValidableViewModel : BaseViewModel
    {
        private readonly IValidator _validator;

        public BaseValidableViewModel(IValidator validator, IPlatformServiceEx platformService) : base(platformService)
        {
            _validator = validator;
        }

        /// <summary>
        /// Runs the validator against this view model; the first error, if any, is shown as a toast.
        /// </summary>
        public bool IsValid()
        {
            var result = _validator.Validate(new ValidationContext<object>(this));
            if (!result.IsValid)
                UserDialogs.Instance.Toast(result.Errors[0].ErrorMessage, Constants.ToastShortLength);
            return result.IsValid;
        }
    }
}

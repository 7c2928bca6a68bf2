using System.Composition;
using FluentValidation;
using SYBEZO.Core.ViewModels;

namespace SYBEZO.Core.Helpers.FluentValidators
{
    /// <summary>
    /// The e-mail is checked at every step; the code and the passwords only on the set-password
    /// panel.
    /// </summary>
    [Export(typeof(IForgotPasswordValidator))]
    public class ForgotPasswordValidator : AbstractValidator<ForgotPasswordPageVM>, IForgotPasswordValidator
    {
        public ForgotPasswordValidator()
        {
            RuleFor(vm => vm.Email)
                .NotEmpty().WithMessage("Please enter your e-mail address.")
                .Must(email => UtilityHelper.IsEmailValid(email, true)).WithMessage("Please enter a valid e-mail address.");

            When(vm => vm.SetPasswordPanel, () =>
            {
                RuleFor(vm => vm.VerificationCode).NotEmpty().WithMessage("Please enter the verification code.");
                RuleFor(vm => vm.NewPassword).NotEmpty().WithMessage("Please enter a new password.");
                RuleFor(vm => vm.ConfirmNewPassword).Equal(vm => vm.NewPassword).WithMessage("The passwords do not match.");
            });
        }
    }
}

using System.Composition;
using FluentValidation;
using SYBEZO.Core.ViewModels;

namespace SYBEZO.Core.Helpers.FluentValidators
{
    /// <summary>
    /// The e-mail is checked at every step. The code and the passwords are checked only once the
    /// e-mail panel is gone, so sending the verification code is not refused for them.
    /// </summary>
    [Export(typeof(ISignUpValidator))]
    public class SignUpValidator : AbstractValidator<SignUpPageVM>, ISignUpValidator
    {
        public SignUpValidator()
        {
            RuleFor(vm => vm.Email)
                .NotEmpty().WithMessage("Please enter your e-mail address.")
                .Must(email => UtilityHelper.IsEmailValid(email, true)).WithMessage("Please enter a valid e-mail address.");

            When(vm => !vm.ShowEmailPanel, () =>
            {
                RuleFor(vm => vm.VerificationCode).NotEmpty().WithMessage("Please enter the verification code.");
                RuleFor(vm => vm.NewPassword).NotEmpty().WithMessage("Please enter a password.");
                RuleFor(vm => vm.ConfirmNewPassword).Equal(vm => vm.NewPassword).WithMessage("The passwords do not match.");
            });
        }
    }
}

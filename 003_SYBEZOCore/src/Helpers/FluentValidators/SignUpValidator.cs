using System.Composition;
using FluentValidation;
using SYBEZO.Core.Interfaces;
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
        [ImportingConstructor]
        public SignUpValidator(IAppResourceManager resources)
        {
            RuleFor(vm => vm.Email)
                .NotEmpty().WithMessage(x => resources.GetString("EmailRequired"))
                .Must(email => UtilityHelper.IsEmailValid(email, true)).WithMessage(x => resources.GetString("EmailInvalid"));

            When(vm => !vm.ShowEmailPanel, () =>
            {
                RuleFor(vm => vm.VerificationCode).NotEmpty().WithMessage(x => resources.GetString("VerificationCodeRequired"));
                RuleFor(vm => vm.NewPassword).NotEmpty().WithMessage(x => resources.GetString("PasswordRequired"));
                RuleFor(vm => vm.ConfirmNewPassword).Equal(vm => vm.NewPassword).WithMessage(x => resources.GetString("ConfirmPasswordDoesNotMatch"));
            });
        }
    }
}

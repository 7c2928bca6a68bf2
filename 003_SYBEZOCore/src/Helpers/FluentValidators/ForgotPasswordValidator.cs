/*
 * Validates the forgot-password view model for BaseValidableViewModel.IsValid, which shows only
 * the first failing rule's message. Each message is looked up in the resource manager only when
 * its rule fails.
 */
using System.Composition;
using FluentValidation;
using SYBEZO.Core.Interfaces;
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
        [ImportingConstructor]
        public ForgotPasswordValidator(IAppResourceManager resources)
        {
            // IsEmailValid gets allowEmpty true, so an empty e-mail passes that rule and is
            // reported only once, by NotEmpty, as EmailRequired.
            RuleFor(vm => vm.Email)
                .NotEmpty().WithMessage(x => resources.GetString("EmailRequired"))
                .Must(email => UtilityHelper.IsEmailValid(email, true)).WithMessage(x => resources.GetString("EmailInvalid"));

            When(vm => vm.SetPasswordPanel, () =>
            {
                RuleFor(vm => vm.VerificationCode).NotEmpty().WithMessage(x => resources.GetString("VerificationCodeRequired"));
                RuleFor(vm => vm.NewPassword).NotEmpty().WithMessage(x => resources.GetString("NewPasswordRequired"));
                // Only equality is checked, so two empty passwords pass here; the NotEmpty rule on
                // NewPassword is what refuses that case.
                RuleFor(vm => vm.ConfirmNewPassword).Equal(vm => vm.NewPassword).WithMessage(x => resources.GetString("ConfirmPasswordDoesNotMatch"));
            });
        }
    }
}

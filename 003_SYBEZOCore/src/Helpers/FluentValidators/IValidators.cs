using FluentValidation;

namespace SYBEZO.Core.Helpers.FluentValidators
{
    /// <summary>
    /// One validator per page view model. Each is a FluentValidation validator of that view model
    /// (AbstractValidator of the view model type), which BaseValidableViewModel.IsValid runs.
    /// </summary>
    public interface ISignUpValidator : IValidator
    {
    }

    public interface IForgotPasswordValidator : IValidator
    {
    }

    public interface IMyHistoryValidator : IValidator
    {
    }

    public interface ILockerHistoryValidator : IValidator
    {
    }
}

namespace SYBEZO.Core.ViewModels
{
    /// <summary>
    /// Contracts of page view models that nothing calls members through.
    /// </summary>
    public interface IAboutPageVM
    {
    }

    public interface IBrowserPageVM
    {
    }

    public interface ISignUpPageVM
    {
    }

    public interface IForgotPasswordPageVM
    {
    }

    public interface IResetPasswordPageVM
    {
    }
}

/*
 * Runs the app's FluentValidation validators against view models and compares the exact error
 * messages, in order, with the texts from the app's resources. Each test builds a view model with
 * Create, sets only the properties a rule reads, and calls Errors after each change to see which
 * rules fire for the current panel or step. The history test runs the same date cases through two
 * view models and two validators.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using FluentValidation;
using SYBEZO.Core.Android.Helpers;
using SYBEZO.Core.Helpers.FluentValidators;
using SYBEZO.Core.Interfaces;
using SYBEZO.Core.ViewModels;
using SYBEZO.SELTETIA.DayLocker.Resources;
using Xunit;

namespace DayLocker.Tests
{
    /// <summary>
    /// The validators run as BaseValidableViewModel.IsValid runs them: untyped, over the view
    /// model. The view models are made without their constructors, which need the whole app.
    /// </summary>
    public class ValidatorTests
    {
        /// <summary>
        /// Wrapping the model in ValidationContext&lt;object&gt; goes through the untyped
        /// IValidator path, and the array keeps the validator's message order, so the assertions
        /// check that order too.
        /// </summary>
        private static string[] Errors(IValidator validator, object viewModel)
        {
            return validator.Validate(new ValidationContext<object>(viewModel)).Errors.Select(e => e.ErrorMessage).ToArray();
        }

        // The app's own texts (AppResources.resx), read as the app reads them.
        private static readonly IAppResourceManager Texts = new AppResourceManager(new Localize())
        {
            AppSetup = new FakeAppSetup { ResourceId = "SYBEZO.SELTETIA.DayLocker.Resources.AppResources" }
        };

        /// <summary>
        /// GetUninitializedObject skips constructors and field initializers, so every field starts
        /// at its default (null or false) until a test sets it.
        /// </summary>
        private static T Create<T>() => (T)RuntimeHelpers.GetUninitializedObject(typeof(T));

        [Fact]
        public void SignUp_ChecksTheEmailAlwaysAndTheCodeAndPasswordsAfterTheEmailStep()
        {
            var validator = new SignUpValidator(Texts);
            var vm = Create<SignUpPageVM>();
            // On the e-mail step, only the e-mail rules are expected to run, so the code and
            // passwords, still null, give no errors.
            vm.ShowEmailPanel = true;

            vm.Email = "";
            Assert.Equal(new[] { "Please enter your e-mail address." }, Errors(validator, vm));
            vm.Email = "user.example.com";
            Assert.Equal(new[] { "Please enter a valid e-mail address." }, Errors(validator, vm));
            vm.Email = "user@example.com";
            Assert.Empty(Errors(validator, vm));

            vm.ShowEmailPanel = false;
            // With both passwords still null, only "enter a password" is expected; the mismatch
            // message doesn't appear.
            Assert.Equal(new[] { "Please enter the verification code.", "Please enter a password." }, Errors(validator, vm));
            vm.VerificationCode = "1234";
            vm.NewPassword = "secret";
            vm.ConfirmNewPassword = "other";
            Assert.Equal(new[] { "The passwords do not match." }, Errors(validator, vm));
            vm.ConfirmNewPassword = "secret";
            Assert.Empty(Errors(validator, vm));
        }

        [Fact]
        public void ForgotPassword_ChecksTheEmailAlwaysAndTheCodeAndPasswordsOnTheSetPasswordPanel()
        {
            var validator = new ForgotPasswordValidator(Texts);
            var vm = Create<ForgotPasswordPageVM>();

            // A null e-mail is expected to give the same message as the empty string in the
            // sign-up test.
            vm.Email = null;
            Assert.Equal(new[] { "Please enter your e-mail address." }, Errors(validator, vm));
            // An address with no dot after the @ is refused.
            vm.Email = "user@example";
            Assert.Equal(new[] { "Please enter a valid e-mail address." }, Errors(validator, vm));
            vm.Email = "user@example.com";
            Assert.Empty(Errors(validator, vm));

            vm.SetPasswordPanel = true;
            vm.NewPassword = "secret";
            // NewPassword is set and ConfirmNewPassword is still null, so the mismatch is reported
            // instead of a missing-password message.
            Assert.Equal(new[] { "Please enter the verification code.", "The passwords do not match." }, Errors(validator, vm));
            vm.VerificationCode = "1234";
            vm.ConfirmNewPassword = "secret";
            Assert.Empty(Errors(validator, vm));
        }

        /// <summary>
        /// The second case puts a later start time on the same day and still expects it to pass;
        /// only the third case, a start on a later day, must fail.
        /// </summary>
        [Theory]
        [InlineData("2024-01-01", "2024-12-31", true)]
        [InlineData("2024-05-01 18:00", "2024-05-01 09:00", true)]
        [InlineData("2024-05-02", "2024-05-01", false)]
        public void HistoryFilters_RefuseAStartAfterTheEnd(string from, string to, bool valid)
        {
            var myHistory = Create<MyHistoryPageVM>();
            myHistory.FromDate = DateTime.Parse(from);
            myHistory.ToDate = DateTime.Parse(to);
            var lockerHistory = Create<LockerHistoryPageVM>();
            lockerHistory.FromDate = DateTime.Parse(from);
            lockerHistory.ToDate = DateTime.Parse(to);

            // A valid case expects no messages at all, as an empty array.
            var expected = valid ? new string[0] : new[] { "The start date must not be after the end date." };
            Assert.Equal(expected, Errors(new MyHistoryValidator(Texts), myHistory));
            Assert.Equal(expected, Errors(new LockerHistoryValidator(Texts), lockerHistory));
        }
    }
}

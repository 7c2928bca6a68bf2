/*
 * Extends IAuthenticationService with sign-in by email, password and organisation name, account
 * validation, a verification-code lookup and user registration. Sign-in and registration return a
 * bare bool, while the other calls wrap their results in IApiResponse.
 */
using Prism.Events;
using System;
using System.Threading.Tasks;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.Interfaces
{
    public interface IAuthenticationServiceEx : IAuthenticationService
    {
        Task<bool> Authenticate(string email, string password, string organisationSystemName);
        Task<IApiResponse<Account>> ValidateAccount(string email, string password);
        Task<IApiResponse<bool>> SendVerificationCode(string email);
        Task<IApiResponse<Account>> GetAccount(string email, string verificationCode);
        Task<bool> RegisterUser(string email, string verificationCode, string password, Guid organisationId, Guid userId);
        IEventAggregator EventAggregator { get; set; }
        
    }
}

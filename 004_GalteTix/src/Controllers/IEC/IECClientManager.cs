/*
 * Adds a session layer over the IEC socket. Most commands go through ExecuteAuthenticatedCommand,
 * which first makes sure a security context is known and logs in through the socket when it is
 * not. CurrentSecurityContext is the only session state the class keeps. It is filled by that
 * automatic login, by a successful SetSecurityContext, or by a context-change setting returned
 * from ChangeSettings, and Logout clears it. Login and Logout talk to the socket directly and skip
 * the session check. Disposing the manager disposes the socket it created.
 */
using System;
using System.Linq;

using NLog;

using GalteTix.Models;
using GalteTix.Models.IEC;
using GalteTix.Models.IEC.Login;
using GalteTix.Models.IEC.ChangeSettings;
using GalteTix.Models.IEC.CreateNew;
using GalteTix.Models.IEC.SetSecurityContext;
using GalteTix.Models.IEC.CadObjectDetails;
using GalteTix.Models.IEC.Checkout;
using GalteTix.Models.IEC.CheckIn;
using GalteTix.Models.IEC.NotYetTested.Queries;
using GalteTix.Models.IEC.NotYetTested.Responses;

namespace GalteTix.Controllers.IEC
{
    public class IECClientManager : IIECClientManager, IDisposable
    {
        private readonly IECSocket iecSocket;
        private bool disposedValue;

        /// <summary>
        /// A non-empty value counts as an open session, and AuthenticateCustomer skips the login
        /// step while it is set.
        /// </summary>
        public string CurrentSecurityContext { get; private set; }

        public IECClientManager(IPassportApiClient passportApiClient, IecConfiguration iecConfiguration)
        {
            this.iecSocket = new IECSocket(passportApiClient, iecConfiguration);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public PlatformResponseHolder<SetSecurityContextResponse> SetSecurityContext(SetSecurityContextQuery setSecurityContextQuery)
        {
            var resp = ExecuteAuthenticatedCommand<SetSecurityContextResponse>(setSecurityContextQuery);
            if (resp == null || resp.FormattedPlatformResponse?.IsSuccess() != true)
            {
                return resp;
            }
            // Recorded only after the engine reports success, so a rejected switch keeps the
            // previous context.
            CurrentSecurityContext = setSecurityContextQuery.SecurityContext;
            return resp;
        }

        public PlatformResponseHolder<ChangeSettingsResponse> ChangeSettings(ChangeSettingsQuery changeSettingsQuery)
        {
            var resp = ExecuteAuthenticatedCommand<ChangeSettingsResponse>(changeSettingsQuery);
            if (resp.FormattedPlatformResponse?.IsSuccess() != true)
            {
                return resp;
            }
            var settingList = resp.FormattedPlatformResponse.Settinglist;
            // Takes the first setting whose Action is exactly "changesecuritycontext"
            // (case-sensitive) and strips the "ctx::" prefix, so "ctx::Design" becomes "Design". A
            // missing or empty name leaves the current context as it was.
            var securityContextName = settingList?.Where(s => s.Action.Equals("changesecuritycontext")).FirstOrDefault()?.SecurityContextName;
            var securityContext = securityContextName?.Replace("ctx::", "");
            if (!string.IsNullOrEmpty(securityContext))
            {
                CurrentSecurityContext = securityContext;
            }
            return resp;
        }

        public PlatformResponseHolder<GetCadObjectDetailResponse> GetCadObjectDetail(GetCadObjectDetailQuery getCadObjectDetailCommand)
        {
            return ExecuteAuthenticatedCommand<GetCadObjectDetailResponse>(getCadObjectDetailCommand);
        }

        public PlatformResponseHolder<CheckOutResponse> Checkout(CheckOutQuery checkOutCommand)
        {
            return ExecuteAuthenticatedCommand<CheckOutResponse>(checkOutCommand);
        }

        public PlatformResponseHolder<CheckInResponse> Checkin(CheckInQuery checkInCommand)
        {
            return ExecuteAuthenticatedCommand<CheckInResponse>(checkInCommand);
        }

        public PlatformResponseHolder<LockUnLockResponse> LockUnLock(LockUnLockQuery lockUnLockCommand)
        {
            return ExecuteAuthenticatedCommand<LockUnLockResponse>(lockUnLockCommand);
        }

        public PlatformResponseHolder<SearchResponse> Search(SearchQuery searchCommand)
        {
            return ExecuteAuthenticatedCommand<SearchResponse>(searchCommand);
        }

        public PlatformResponseHolder<ProgressStatusResponse> GetProgressStatus()
        {
            return ExecuteAuthenticatedCommand<ProgressStatusResponse>(new ProgressStatusQuery());
        }

        /// <summary>
        /// Sends the login without the session check and records no security context, so
        /// CurrentSecurityContext keeps its value.
        /// </summary>
        public PlatformResponseHolder<LoginResponse> Login(LoginQuery loginQuery)
        {
            return iecSocket.SendRequestAndWaitForTheResponse<LoginResponse>(loginQuery);
        }

        public PlatformResponseHolder<LogoutResponse> Logout()
        {
            // The engine forgets the session, so the next authenticated command logs in again.
            CurrentSecurityContext = null;
            return iecSocket.SendRequestAndWaitForTheResponse<LogoutResponse>(new LogoutQuery());
        }

        public PlatformResponseHolder<CreateNewResponse> CreateNew(CreateNewQuery query)
        {
            return ExecuteAuthenticatedCommand<CreateNewResponse>(query);
        }

        /// <summary>
        /// The disposedValue flag makes repeated calls dispose the socket only once, and the socket
        /// is touched only when called from Dispose().
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    iecSocket.Dispose();
                }
                disposedValue = true;
            }
        }

        /// <summary>
        /// Every command except Login and Logout passes through here. When authentication fails the
        /// command is never sent. PartialClone copies the failed authentication holder into a
        /// holder of the requested type, so callers always get the same return type.
        /// </summary>
        private PlatformResponseHolder<T> ExecuteAuthenticatedCommand<T>(AbstractIECQuery command) where T : AbstractIECResponse
        {
            var authenticateResponse = AuthenticateCustomer();
            if (!authenticateResponse.FormattedPlatformResponse)
            {
                var res = new PlatformResponseHolder<T>();
                res.PartialClone(authenticateResponse);
                return res;
            }
            return iecSocket.SendRequestAndWaitForTheResponse<T>(command);
        }

        /// <summary>
        /// FormattedPlatformResponse is true when a context is already set, or when a login with an
        /// empty LoginQuery succeeds. In that case the login's selected user security context
        /// becomes CurrentSecurityContext. On failure it is false, and the reason from the response
        /// Info becomes ErrorMessage.
        /// </summary>
        private PlatformResponseHolder<bool> AuthenticateCustomer()
        {
            var res = new PlatformResponseHolder<bool>();
            if (!string.IsNullOrEmpty(CurrentSecurityContext))
            {   // We are already set
                res.FormattedPlatformResponse = true;
                return res;
            }
            // We must login
            var loginResponse = iecSocket.SendRequestAndWaitForTheResponse<LoginResponse>(new LoginQuery());
            res.PartialClone(loginResponse);
            if (loginResponse?.FormattedPlatformResponse?.IsSuccess() != true)
            {
                res.FormattedPlatformResponse = false;
                res.ErrorMessage = loginResponse?.FormattedPlatformResponse?.Info?.Reason;
                return res;
            }
            CurrentSecurityContext = loginResponse.FormattedPlatformResponse.GetSelectedUserSecurityContext();
            res.FormattedPlatformResponse = true;
            return res;
        }
    }
}

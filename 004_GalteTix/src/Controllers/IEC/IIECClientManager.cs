/*
 * Declares a disposable client contract in which every operation returns a PlatformResponseHolder
 * wrapping a typed response. Most operations take one query object; GetProgressStatus and Logout
 * take none. CurrentSecurityContext is the only property, is read-only to callers and may be null.
 */
using GalteTix.Models.IEC.CadObjectDetails;
using GalteTix.Models.IEC.ChangeSettings;
using GalteTix.Models.IEC.CheckIn;
using GalteTix.Models.IEC.Checkout;
using GalteTix.Models.IEC.CreateNew;
using GalteTix.Models.IEC.Login;
using GalteTix.Models.IEC.SetSecurityContext;
using GalteTix.Models.IEC.NotYetTested.Queries;
using GalteTix.Models.IEC.NotYetTested.Responses;

namespace GalteTix.Controllers.IEC
{
    /// <summary>
    /// Throws <see cref="Exception"/>
    /// </summary>
    public interface IIECClientManager : IDisposable
    {
        /// <summary>
        /// Nullable, so callers must handle a missing context before relying on it.
        /// </summary>
        public string? CurrentSecurityContext { get; }

        public Models.PlatformResponseHolder<SetSecurityContextResponse> SetSecurityContext(SetSecurityContextQuery setSecurityContextQuery);

        public Models.PlatformResponseHolder<ChangeSettingsResponse> ChangeSettings(ChangeSettingsQuery changeSettingsQuery);

        public Models.PlatformResponseHolder<GetCadObjectDetailResponse> GetCadObjectDetail(GetCadObjectDetailQuery getCadObjectDetailCommand);

        public Models.PlatformResponseHolder<CheckOutResponse> Checkout(CheckOutQuery checkOutCommand);

        public Models.PlatformResponseHolder<CheckInResponse> Checkin(CheckInQuery checkInCommand);

        public Models.PlatformResponseHolder<LockUnLockResponse> LockUnLock(LockUnLockQuery lockUnLockCommand);

        public Models.PlatformResponseHolder<SearchResponse> Search(SearchQuery searchCommand);

        /// <summary>
        /// Takes no query object, so any state it reports comes from the implementation itself.
        /// </summary>
        public Models.PlatformResponseHolder<ProgressStatusResponse> GetProgressStatus();

        public Models.PlatformResponseHolder<LoginResponse> Login(LoginQuery loginQuery);

        public Models.PlatformResponseHolder<LogoutResponse> Logout();

        public Models.PlatformResponseHolder<CreateNewResponse> CreateNew(CreateNewQuery query);
    }
}

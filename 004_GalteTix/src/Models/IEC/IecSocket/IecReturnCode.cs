/*
 * Lists the results an IEC socket attempt can report: Succeeded, AlreadyConnected, Canceled, or an
 * error naming the step that failed.
 */
namespace GalteTix.Models.IEC.IecSocket
{
    public enum IecReturnCode
    {
        Succeeded,
        ErrorServerInfo,
        Canceled,
        ErrorTicketOrCookie,
        ErrorIecNotFound,
        ErrorJavaNotFound,
        ErrorLaunchingIec,
        ErrorPortFileNotFound,
        ErrorPingFailed,
        ErrorPingUnsuccessful,
        AlreadyConnected
    }
}

/*
 * Carries the outcome of an EwAPI action: a message, an optional error code, and a log status that
 * stays kLogUndefined unless set.
 */
using EwAPI;

namespace ElectricalAddinSDK.Misc
{
    /// <summary>
    /// Result of the request for an ewApi action
    /// </summary>
    public class OperationResult
    {
        public string Message { get; set; }
        /// <summary>
        /// Neither constructor sets this, so it starts as null rather than an empty Optional.
        /// </summary>
        public Optional<EwErrorCode> ErrorCode { get; set; }
        public EwErrorLogType OperationStatus { get; set; } = EwErrorLogType.kLogUndefined;

        public OperationResult() { }

        public OperationResult(string message, EwErrorLogType operationStatus)
        {
            Message = message;
            OperationStatus = operationStatus;
        }
    }
}

/*
 * Wraps the outcome of a call: the parsed result of type T, the raw HTTP response and the error
 * details. Setting a non-empty message or an exception writes it to the logger. An implicit
 * conversion lets the holder be used wherever T is expected.
 */
using System;
using GalteTix.Controllers.Internals;
using RestSharp;

namespace GalteTix.Models
{
    /// <summary>
    /// Holder object containing methods operation result and useful elements.
    /// </summary>
    public class WebServiceResponseHolder<T>
    {
        private string errorMessage;
        private string debugErrorMessage;
        private Exception exceptionDuringExec;

        public string ErrorMessage
        {
            get => this.errorMessage;
            // Logged at Info level only when non-empty; clearing with null or empty is silent.
            internal set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    ConnectorLogger.GetLogger().Info("Request fail, User error message set : " + value);
                }
                this.errorMessage = value;
            }
        }

        public string DebugErrorMessage
        {
            get => this.debugErrorMessage;
            internal set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    ConnectorLogger.GetLogger().Debug("Request fail, Debug error message set : " + value);
                }
                this.debugErrorMessage = value;
            }
        }

        public Exception ExceptionDuringExec
        {
            get => this.exceptionDuringExec;
            // Logged at Error level with the exception's full text.
            internal set
            {
                if (value != null)
                {
                    ConnectorLogger.GetLogger().Error($"Request fail, Exception occured : {value}");
                }
                this.exceptionDuringExec = value;
            }
        }
        public RestResponse RawHttpResponse { get; internal set; }
        public T FormattedPlatformResponse { get; internal set; }

        /// <summary>
        /// Converting a null holder throws NullReferenceException, since the property is read
        /// without a check.
        /// </summary>
        public static implicit operator T(WebServiceResponseHolder<T> webServiceResponseHolder)
        {
            return webServiceResponseHolder.FormattedPlatformResponse;
        }

        /// <summary>
        /// Internal constructor: only code in this assembly creates holders.
        /// </summary>
        internal WebServiceResponseHolder()
        {
        }

        /// <summary>
        /// Copies between holders of different result types, so FormattedPlatformResponse is not
        /// copied. Because the values go through the setters, each non-empty message and the
        /// exception are logged again.
        /// </summary>
        internal virtual void PartialClone<TU>(WebServiceResponseHolder<TU> toCopy)
        {
            if (toCopy == null)
            {
                return;
            }

            this.ErrorMessage = toCopy.ErrorMessage;
            this.DebugErrorMessage = toCopy.DebugErrorMessage;
            this.ExceptionDuringExec = toCopy.ExceptionDuringExec;
            this.RawHttpResponse = toCopy.RawHttpResponse;
        }

        public override string ToString()
        {
            return this.FormattedPlatformResponse?.ToString() ?? "";
        }
    }
}

/*
 * Exception that adds no state. Its constructors pass their arguments straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Torvovex.Utilities.PaymentWidget.Exceptions
{
    [Serializable]
    public class BadRequestException : Exception
    {
        public BadRequestException()
        { }

        public BadRequestException(string message, Exception innerException) : base(message, innerException)
        { }

        public BadRequestException(string errorMessage) : base(errorMessage)
        { }

        /// <summary>
        /// Serialization constructor for the [Serializable] pattern, which restores the base
        /// exception's data.
        /// </summary>
        protected BadRequestException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }
}

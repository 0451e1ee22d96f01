/*
 * Exception with no extra data. Each constructor passes its arguments to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Torvovex.Utilities.PaymentWidget.Exceptions
{
    [Serializable]
    public class UnexpectedException : Exception
    {
        public UnexpectedException()
        { }

        public UnexpectedException(string message, Exception innerException) : base(message, innerException)
        { }

        public UnexpectedException(string errorMessage) : base(errorMessage)
        { }

        /// <summary>
        /// Serialization constructor that restores the base state for the [Serializable] pattern.
        /// </summary>
        protected UnexpectedException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }
}

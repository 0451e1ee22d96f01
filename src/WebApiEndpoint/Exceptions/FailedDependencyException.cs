/*
 * Exception that adds no fields. All four constructors forward to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Torvovex.Utilities.PaymentWidget.Exceptions
{
    [Serializable]
    public class FailedDependencyException : Exception
    {
        public FailedDependencyException()
        { }

        public FailedDependencyException(string message, Exception innerException) : base(message, innerException)
        { }

        public FailedDependencyException(string errorMessage) : base(errorMessage)
        { }

        /// <summary>
        /// Rebuilds the exception from serialized data, in line with the [Serializable] attribute
        /// above.
        /// </summary>
        protected FailedDependencyException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }
}

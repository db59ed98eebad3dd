/*
 * Exception whose Message returns the text given to its constructor rather than the base class
 * message.
 */
namespace drabevan.Framework
{
    using System;

    public class OperationErrorException : Exception
    {
        private String message_ = null;

        public OperationErrorException(String message)
        {
            this.message_ = message;
        }

        public override string Message {
            get {
                return this.message_;
            }
        }
    }
}

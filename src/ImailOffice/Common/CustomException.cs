/*
 * An exception type that carries only a message, which it passes to Exception.
 */
namespace Priveren.Web.Common {
    using System;

    public class CustomException : Exception
    {
        public CustomException(string message) : base(message)
        {
        }
    }
}

/*
 * Exception type that pairs a reason message with the underlying exception that caused it.
 */
using System;

namespace SELDALIX.SSP
{
    public class QuickstartLoadException : Exception
    {
        public QuickstartLoadException(string reason, Exception inner) : base(reason, inner) { }
    }
}

/*
 * Exception for a failed cash-register check; its message is also kept in an RKSVTestInfo that
 * holds only that text.
 */
using System;

namespace thp.rksv
{
    /// <summary>
    /// Eine Prüfung der Registrierkasse ist fehlgeschlagen; RKSVTestInfo sagt, welche.
    /// </summary>
    public class RKSVException : Exception
    {
        public RKSVException(string errorText, Exception innerException = null) : base(errorText, innerException)
        {
            // Built from the same text as the message, so both always match.
            RKSVTestInfo = new RKSVTestInfo(errorText);
        }

        public RKSVTestInfo RKSVTestInfo { get; private set; }
    }

    public class RKSVTestInfo
    {
        public RKSVTestInfo(string errorText)
        {
            ErrorText = errorText;
        }

        public string ErrorText { get; private set; }
    }
}

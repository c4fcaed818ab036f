/*
 * Declares a COM-visible mail interface. Send takes the server, credentials, addresses, subject
 * and body, and passes text back to the caller through the ref smtpError string. Settings and
 * attachments are set through separate members rather than Send's parameters.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace devx.vb6
{
    [ComVisible(true)]
    [Guid("73A7B5E6-1DD7-4860-A89C-FB0B7CED01F6")]
    public interface IVB6Emailer
    {
        [DispId(1)]
        void Send(string host,
                   int port,
                   string userName,
				   string password,
                   string fromAddress,
                   string toAddress,
                   string msgSubject,
                   string msgBody,
                   ref string smtpError);

        /// <summary>
        /// The properties have their own DispIds, so late-bound callers can get and set them by
        /// number.
        /// </summary>
        [DispId(2)]
        int Timeout { get; set; }

        [DispId(3)]
        string BCC { get; set; }

        [DispId(4)]
        string FromAddressDisplayName { get; set; }

        [DispId(5)]
        void AddAttachment(string fileName);
    }
}

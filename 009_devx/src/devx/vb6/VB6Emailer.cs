/*
 * Collects attachment paths, then Send builds one MailMessage and one SmtpClient, sends the
 * message and disposes both. Failures are never thrown to the caller; they come back as text in
 * smtpError, which is empty after a successful send.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Runtime.InteropServices;

namespace devx.vb6
{
    /// <summary>
    /// Sends one e-mail over SMTP with the attachments added before; Timeout is in milliseconds.
    /// </summary>
    [ProgId("zalvoro.vb6.VB6Emailer")]
    [Guid(ClassId)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class VB6Emailer : IVB6Emailer
    {
        public const string ClassId = "38c6f45a-9555-424a-8fac-783f954832a5";

        private readonly List<string> _Attachments = new List<string>();

        public VB6Emailer()
        {
            // 100000 ms is 100 seconds; Send copies this value into each SmtpClient it creates.
            this.Timeout = 100000;
        }

        public int Timeout { get; set; }

        public string BCC { get; set; }

        public string FromAddressDisplayName { get; set; }

        public void AddAttachment(string fileName)
        {
            // Paths are kept across Send calls, so every later Send attaches them again. A missing
            // file only fails when Send runs.
            _Attachments.Add(fileName);
        }

        public void Send(string host,
                         int port,
                         string userName,
                         string password,
                         string fromAddress,
                         string toAddress,
                         string msgSubject,
                         string msgBody,
                         ref string smtpError)
        {
            try
            {
                using (var message = new MailMessage() { From = new MailAddress(fromAddress, this.FromAddressDisplayName), Subject = msgSubject, Body = msgBody })
                using (var client = new SmtpClient(host, port) { Timeout = this.Timeout })
                {
                    // MailAddressCollection.Add also accepts several addresses separated by
                    // commas. An invalid address throws, and its message ends up in smtpError.
                    message.To.Add(toAddress);
                    if (!string.IsNullOrEmpty(this.BCC))
                        message.Bcc.Add(this.BCC);
                    foreach (string fileName in _Attachments)
                        message.Attachments.Add(new Attachment(fileName));
                    // Without a user name no credentials are set, and the server is contacted
                    // without authentication.
                    if (!string.IsNullOrEmpty(userName))
                        client.Credentials = new NetworkCredential(userName, password);
                    client.Send(message);
                }
                smtpError = "";
            }
            catch (Exception ex)
            {
                smtpError = pErrorText(ex);
            }
        }

        // The SMTP exception alone says little ("Failure sending mail."); the cause is in the inner ones.
        private static string pErrorText(Exception ex)
        {
            string text = ex.Message;
            // Appends each inner message in order, outermost first, separated by single spaces.
            // With no inner exception the text is just ex.Message.
            for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
                text += " " + inner.Message;
            return text;
        }
    }
}

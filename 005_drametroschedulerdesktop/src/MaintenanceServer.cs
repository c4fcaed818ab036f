/*
 * Sends setup requests to the maintenance server over HTTP. Each public method builds a request
 * object, taking login data from the user's stored account where needed. It then hands the request
 * to pCall with the operation name and a selector for the reply's errorData. pCall serializes the
 * request to XML and posts it. It deserializes the answer into the reply type and turns a
 * transport failure or a reported server error into a CalendarInitializeException. Instances carry
 * no state; only the static Address is shared.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Serialization;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Client des Wartungsservers des Online Kalenders (DS_PublicAPI): jede Anfrage geht als ihr
    /// Request-Struct (XML) per POST an &lt;Adresse&gt;&lt;Name der Anfrage&gt;, die Antwort kommt als
    /// Reply-Struct zurück. Die Adresse steht in der Einstellung "MaintenanceServer" (App.config).
    /// Meldet der Server einen Fehler (errorData.error), folgt eine CalendarInitializeException mit
    /// seiner Meldung für den Benutzer.
    /// </summary>
    internal class MaintenanceServer : IMaintenanceServer
    {
        /// <summary>
        /// Adresse des Servers; vorbelegt aus der Einstellung.
        /// </summary>
        internal static string Address { get; set; } = ConfigurationManager.AppSettings["MaintenanceServer"];

        /// <summary>
        /// The empty check here lets pCall use Address without testing it again. A new instance is
        /// returned on each call.
        /// </summary>
        public static IMaintenanceServer GetMaintenanceServer()
        {
            if (string.IsNullOrEmpty(Address))
            {
                throw new CalendarInitializeException("Die Adresse des Wartungsservers (Einstellung \"MaintenanceServer\") fehlt.");
            }
            return new MaintenanceServer();
        }

        public bool IsUserNameUnique(string userName)
        {
            // The operation name becomes the last segment of the request URL.
            var reply = pCall<IsUserNameUniqueRequest, IsUserNameUniqueReply>("IsUserNameUnique",
                new IsUserNameUniqueRequest { proposedUserName = userName }, r => r.errorData);
            return reply.isUserNameUnique;
        }

        public void CreateUser(IMainUser userData, string drametroUserName, string drametroUserPwd)
        {
            // Only first and last name are taken from the user; e-mail, phone and other values are
            // not sent.
            CreateUser(userData.MainTherapistFirstName, userData.MainTherapistLastName, drametroUserName, drametroUserPwd);
        }

        public void CreateUser(string firstName, string lastName, string drametroUserName, string drametroUserPwd)
        {
            pCall<CreateUserRequest, CreateUserReply>("CreateUser",
                new CreateUserRequest { userName = drametroUserName, password = drametroUserPwd, firstName = firstName, lastName = lastName }, r => r.errorData);
        }

        public CreateCalendarReply CreateCalendarWithAdminUser(IMainUser userData, string calendarDisplayName, string calendarEncryptionPassword)
        {
            // The server operation is "CreateCalendar", not the method's name. A missing
            // ThvMemberId is sent as 0.
            return pCall<CreateCalendarRequest, CreateCalendarReply>("CreateCalendar",
                new CreateCalendarRequest { loginData = pLoginData(userData), calendarDisplayName = calendarDisplayName, thvMemberId = userData.ThvMemberId ?? 0, calendarEncryptionPassword = calendarEncryptionPassword }, r => r.errorData);
        }

        public CreateCalendarEntryCodeReply GetCalendarEntryCode(IMainUser userData)
        {
            // The operation name "CreateCalendarEntryCode" differs from this method's name.
            return pCall<CreateCalendarEntryCodeRequest, CreateCalendarEntryCodeReply>("CreateCalendarEntryCode",
                new CreateCalendarEntryCodeRequest { loginData = pLoginData(userData) }, r => r.errorData);
        }

        public ValidateCalendarEntryCodeReply ValidateCalendarEntryCode(IMainUser userData, string calendarEntryCode)
        {
            return pCall<ValidateCalendarEntryCodeRequest, ValidateCalendarEntryCodeReply>("ValidateCalendarEntryCode",
                new ValidateCalendarEntryCodeRequest { loginData = pLoginData(userData), calendarEntryCode = calendarEntryCode }, r => r.errorData);
        }

        public AddUserToCalendarReply AddUserToCalendar(IMainUser userData, Guid dbGuid, string calendarEntryCode, CalendarUserRole joiningUserRole)
        {
            // The reply comes back even when userJoinedSuccessfully is false; the caller checks
            // that flag.
            return pCall<AddUserToCalendarRequest, AddUserToCalendarReply>("AddUserToCalendar",
                new AddUserToCalendarRequest { loginData = pLoginData(userData), calendarEntryCode = calendarEntryCode, calendarGuid = dbGuid, joiningUserRole = joiningUserRole }, r => r.errorData);
        }

        /// <summary>
        /// Der Server kennt keine Anfrage zum Ändern eines Benutzers.
        /// </summary>
        public bool UpdateUser(LoginData loginData, string firstName, string lastName)
        {
            throw new NotSupportedException("Der Wartungsserver bietet keine Anfrage zum Ändern eines Benutzers.");
        }

        private static LoginData pLoginData(IMainUser userData)
        {
            // The credentials are exactly the stored account values, and no check for empty values
            // is made here.
            return new LoginData { UserName = userData.DRAMETROUserName, Password = userData.DRAMETROUserPassword };
        }

        private static TReply pCall<TRequest, TReply>(string name, TRequest request, Func<TReply, ErrorData> errorData)
        {
            string requestXml;
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(TRequest)).Serialize(writer, request);
                requestXml = writer.ToString();
            }
            string replyXml;
            using (var client = new WebClient { Encoding = Encoding.UTF8, Proxy = null })
            {
                // The WebClient Encoding of UTF-8 decides how the string request body is turned
                // into bytes.
                client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                try
                {
                    // TrimEnd lets Address be configured with or without a trailing slash. "X/"
                    // and "X" both give "X/CreateUser".
                    replyXml = client.UploadString(Address.TrimEnd('/') + "/" + name, "POST", requestXml);
                }
                catch (WebException ex)
                {
                    // Only WebException, such as no connection or an HTTP error status, is turned
                    // into a user message here.
                    throw new CalendarInitializeException("Der Wartungsserver ist nicht erreichbar: " + ex.Message);
                }
            }
            TReply reply;
            using (var reader = new StringReader(replyXml))
            {
                reply = (TReply)new XmlSerializer(typeof(TReply)).Deserialize(reader);
            }
            // The selector lets this one generic method read errorData from every reply type.
            ErrorData error = errorData(reply);
            if (!string.IsNullOrEmpty(error.error))
            {
                // Any non-empty error code fails the call. The server's userMessage is shown if
                // present, else the code itself. For example, error "E" with no userMessage gives
                // the message "E".
                throw new CalendarInitializeException(error.userMessage ?? error.error);
            }
            return reply;
        }
    }
}

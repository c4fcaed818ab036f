// Stand-in for the online calendar's maintenance server (DS_PublicAPI, not in the tree) behind the scheduler's
// IMaintenanceServer: HTTP on loopback, one POST per request, named after it (/IsUserNameUnique, /CreateUser,
// /CreateCalendar, /CreateCalendarEntryCode, /ValidateCalendarEntryCode, /AddUserToCalendar). Request and reply are
// the scheduler's *Request/*Reply structs as XML (element per field). Users, calendars with their members and entry
// codes are kept while the server runs: a user name is taken once, every call but the first two is made with the
// user's name and password, an entry code belongs to the user who asked for it and is valid for one join.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace MaintenanceServerStandIn
{
    public sealed class MaintenanceServer : IDisposable
    {
        /// <summary>
        /// maintenanceserver [--port N]: serves on http://localhost:N/ (default 47811) until stopped.
        /// </summary>
        static int Main(string[] args)
        {
            int port = 47811;
            if (args.Length == 2 && args[0] == "--port" && int.TryParse(args[1], out int p)) port = p;
            else if (args.Length != 0)
            {
                Console.Error.WriteLine("maintenanceserver [--port N]");
                return 2;
            }
            using (var server = new MaintenanceServer(port))
            {
                Console.WriteLine("maintenance server on " + server.Address);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

        class User
        {
            public string Name, Password, FirstName, LastName;
            public Guid Guid = Guid.NewGuid();
        }

        class Calendar
        {
            public string DisplayName;
            public int ThvMemberId;
            public Dictionary<User, string> Members = new Dictionary<User, string>();
        }

        class EntryCode
        {
            public User Owner;
            public bool Used;
        }

        readonly HttpListener _Listener = new HttpListener();
        readonly object _Lock = new object();
        readonly List<User> _Users = new List<User>();
        readonly Dictionary<Guid, Calendar> _Calendars = new Dictionary<Guid, Calendar>();
        readonly Dictionary<string, EntryCode> _EntryCodes = new Dictionary<string, EntryCode>();

        public MaintenanceServer(int port)
        {
            Address = "http://localhost:" + port + "/";
            _Listener.Prefixes.Add(Address);
            _Listener.Start();
            new Thread(pServe) { IsBackground = true }.Start();
        }

        public string Address { get; }

        public void Dispose()
        {
            _Listener.Close();
        }

        void pServe()
        {
            while (_Listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _Listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => pAnswer(context));
            }
        }

        void pAnswer(HttpListenerContext context)
        {
            using (HttpListenerResponse response = context.Response)
            {
                XElement reply;
                try
                {
                    XElement request;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        request = XElement.Parse(reader.ReadToEnd());
                    lock (_Lock) reply = pReply(context.Request.Url.AbsolutePath.Trim('/'), request);
                }
                catch (Exception ex)
                {
                    reply = null;
                    Console.Error.WriteLine(ex.Message);
                }
                if (reply == null)
                {
                    response.StatusCode = 400;
                    return;
                }
                byte[] body = Encoding.UTF8.GetBytes(reply.ToString());
                response.ContentType = "text/xml; charset=utf-8";
                response.OutputStream.Write(body, 0, body.Length);
            }
        }

        XElement pReply(string name, XElement request)
        {
            switch (name)
            {
                case "IsUserNameUnique":
                    string proposed = (string)request.Element("proposedUserName") ?? "";
                    return new XElement("IsUserNameUniqueReply", new XElement("proposedUserName", proposed),
                        new XElement("isUserNameUnique", pFindUser(proposed) == null));
                case "CreateUser":
                    string userName = (string)request.Element("userName") ?? "";
                    if (userName.Length == 0 || pFindUser(userName) != null)
                        return pError("CreateUserReply", "NOT_UNIQUE_NAME", "Der Benutzername \"" + userName + "\" ist bereits vergeben.");
                    _Users.Add(new User { Name = userName, Password = (string)request.Element("password"), FirstName = (string)request.Element("firstName"), LastName = (string)request.Element("lastName") });
                    return new XElement("CreateUserReply", new XElement("isUserCreated", true));
            }
            User user = pLogin(request.Element("loginData"));
            switch (name)
            {
                case "CreateCalendar":
                    if (user == null) return pLoginError("CreateCalendarReply");
                    Guid dbGuid = Guid.NewGuid();
                    var calendar = new Calendar { DisplayName = (string)request.Element("calendarDisplayName"), ThvMemberId = (int?)request.Element("thvMemberId") ?? 0 };
                    calendar.Members[user] = "Admin";
                    _Calendars[dbGuid] = calendar;
                    return new XElement("CreateCalendarReply", new XElement("isCalendarCreated", true),
                        new XElement("CalendarData", new XElement("displayName", calendar.DisplayName), new XElement("dbGuid", dbGuid), new XElement("isAdmin", true)),
                        new XElement("userGuid", user.Guid));
                case "CreateCalendarEntryCode":
                    if (user == null) return pLoginError("CreateCalendarEntryCodeReply");
                    string code = pNewEntryCode();
                    _EntryCodes[code] = new EntryCode { Owner = user };
                    return new XElement("CreateCalendarEntryCodeReply", new XElement("CalendarEntryCode", code), new XElement("userGuid", user.Guid));
                case "ValidateCalendarEntryCode":
                    if (user == null) return pLoginError("ValidateCalendarEntryCodeReply");
                    EntryCode entry = pValidEntryCode(request);
                    return new XElement("ValidateCalendarEntryCodeReply", new XElement("isValid", entry != null),
                        new XElement("firstName", entry?.Owner.FirstName), new XElement("lastName", entry?.Owner.LastName));
                case "AddUserToCalendar":
                    if (user == null) return pLoginError("AddUserToCalendarReply");
                    _Calendars.TryGetValue((Guid?)request.Element("calendarGuid") ?? Guid.Empty, out Calendar joined);
                    if (joined == null) return pError("AddUserToCalendarReply", "UNKNOWN_CALENDAR", "Diesen Kalender gibt es nicht.");
                    EntryCode joining = pValidEntryCode(request);
                    if (joining == null) return pError("AddUserToCalendarReply", "INVALID_ENTRY_CODE", "Der Teilnahme-Code ist ungültig oder wurde schon verwendet.");
                    joining.Used = true;
                    joined.Members[joining.Owner] = (string)request.Element("joiningUserRole");
                    return new XElement("AddUserToCalendarReply", new XElement("userJoinedSuccessfully", true));
            }
            return null;
        }

        User pFindUser(string name)
        {
            return _Users.FirstOrDefault(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        User pLogin(XElement loginData)
        {
            User user = pFindUser((string)loginData?.Element("UserName") ?? "");
            return user != null && user.Password == (string)loginData.Element("Password") ? user : null;
        }

        EntryCode pValidEntryCode(XElement request)
        {
            _EntryCodes.TryGetValue(((string)request.Element("calendarEntryCode") ?? "").Trim().ToUpperInvariant(), out EntryCode entry);
            return entry == null || entry.Used ? null : entry;
        }

        /// <summary> Eight letters and digits that can't be mistaken for one another. </summary>
        string pNewEntryCode()
        {
            const string alphabet = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            var bytes = new byte[8];
            string code;
            using (var random = RandomNumberGenerator.Create())
            {
                do
                {
                    random.GetBytes(bytes);
                    code = new string(bytes.Select(b => alphabet[b % alphabet.Length]).ToArray());
                } while (_EntryCodes.ContainsKey(code));
            }
            return code;
        }

        static XElement pLoginError(string reply)
        {
            return pError(reply, "LOGIN_FAILED", "Benutzername oder Passwort ist falsch.");
        }

        static XElement pError(string reply, string error, string userMessage)
        {
            return new XElement(reply, new XElement("errorData", new XElement("error", error), new XElement("userMessage", userMessage)));
        }
    }
}

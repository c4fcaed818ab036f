using System;
using System.Collections.Generic;

using DevExpress.Xpo;
using DevExpress.Data.Filtering;

using cyrivo.fso;
using cyrivo.app.core;
using cyrivo.xpo;

namespace cyrivo.security
{
    /// <summary>
    /// Kümmert sich um den aktuellen User und alles in diesem Zusammenhang
    /// </summary>
    public static class UserMinister
    {
        /// <summary>
        /// The current identity starts unauthenticated and is only ever replaced by another
        /// identity, so it is never null.
        /// </summary>
        static UserIdentity _CurrentUserIdentity = UnauthenticatedIdentity();
        /// <summary>
        /// Caches the identities built by ListOfAllUsers. It is rebuilt on each call and cleared
        /// when the session ends.
        /// </summary>
        static List<UserIdentity> _UserIdentities = new List<UserIdentity>();

        #region Session Handling 

        /// <summary>
        /// Die globale Session, in der die Objekte der Datenbank zuhause sind.
        /// Diese Session kann aus den abhängenden Applications verwendet, gesichert oder verändert
        /// werden.
        /// </summary>
        public static Session Session
        {
            get
            {
                return Factory.XPO.GlobalSession;
            }
        }

        /// <summary>
        /// Interner Zugriff auf die GlobalSession Methode
        /// </summary>
        internal static void pTerminateSession()
        {
            Factory.XPO.TerminateGlobalSession();
            // The listed identities hold users of the ended session.
            _UserIdentities.Clear();
        }
        #endregion

        #region Login
        /// <summary>
        /// Prüft, ob der Benutzer angemeldet ist.
        /// </summary>
        public static bool IsAuthenticated
        {
            get
            {
                return _CurrentUserIdentity.IsAuthenticated;
            }
        }

        /// <summary>
        /// Meldet den angebenen bestehenden Benutzer an, soferne Benutzer und Passwort stimmen.
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        public static void Login(string username, string password)
        {
            // Logging out first saves and ends the previous user's session. If verification then
            // fails or throws, nobody is logged in.
            Logout();
            pSetUserIdentity(VerifyIdentity(username, password));
        }

        /// <summary>
        /// Setzt die übergebene Identity als aktuelle Identity,
        /// sofern sie angemeldet ist.
        /// </summary>
        private static void pSetUserIdentity(UserIdentity identity)
        {
            // An unauthenticated identity is ignored, so the one set by Logout stays current.
            if (identity.IsAuthenticated)
            {
                _CurrentUserIdentity = identity;
                zalvoro.t2t.UserMinister.T2T.SetCurrentUser(identity);
            }
        }

        /// <summary>
        /// Meldet den aktuellen User ab, speichert seine Änderungen in die Session.
        /// </summary>
        public static void Logout()
        {
            // Order matters here. Changes are saved while the session still exists and the
            // identity is still authenticated. The identity is reset last.
            pSaveUserChanges();
            pTerminateSession();
            _CurrentUserIdentity = UnauthenticatedIdentity();
        }

        private static void pSaveUserChanges()
        {
            // Nothing is saved when nobody is logged in.
            if (IsAuthenticated)
            {
                ((CYRIVOSession)Session).Save();
            }
        }
        #endregion

        #region Identity and Users Information
        /// <summary>
        /// Der dem angemeldeten Benutzer zugehörende UserIdentity
        /// </summary>
        public static UserIdentity CurrentUserIdentity
        {
            get
            {
                return _CurrentUserIdentity;
            }
        }

        /// <summary>
        /// Gibt eine nicht angemeldete UserIdentity zurück (die gibt es grundsätzlich!)
        /// </summary>
        internal static UserIdentity UnauthenticatedIdentity()
        {
            return new UserIdentity();
        }

        /// <summary>
        /// Versucht den übergebenen Benutzer und das Passwort zu verifizieren
        /// und gibt entweder eine unauthentifizierte oder die angemeldete Identity zurück.
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        internal static UserIdentity VerifyIdentity(string username, string password)
        {
            User myUser = LoadUser(username);

            // An unknown name and a wrong password give the same result, so callers cannot tell
            // which one failed.
            if (myUser == null) { return UnauthenticatedIdentity(); }//Keinen Benutzer mit diesem Benutzernamen gefunden
            if (!myUser.IsPasswordCorrect(password)) { return UnauthenticatedIdentity(); }//Benutzer-Passwort falsch
            // Roles are checked only after the password matched. The exception therefore means
            // valid credentials without any role.
            if (myUser.Coll_Role.Count == 0)
            {
                throw new UserMinisterException("Dieser Benutzer hat keine zugeteilten Rechte!");
            }
            return LoadIdentityFromUser(myUser, true);
        }

        /// <summary>
        /// Liefert die dem übergebenen UserName entsprechende Identity.
        /// </summary>
        public static UserIdentity LoadIdentity(string username)
        {
            return pLoadIdentityAuthenticated(LoadUser(username));
        }

        /// <summary>
        /// Liefert die der übergebenen UserId entsprechende Identity.
        /// </summary>
        public static UserIdentity LoadIdentity(int userID)
        {
            // IDs below 1 return null, whereas an unknown user name returns an unauthenticated
            // identity.
            if (userID < 1) { return null; }
            return pLoadIdentityAuthenticated(LoadUser(userID));
        }

        private static UserIdentity pLoadIdentityAuthenticated(User myUser)
        {
            if (myUser != null)
            {
                // Only the identity of the currently logged-in user is marked authenticated.
                bool isAuthenticated = myUser.UserID == CurrentUserIdentity.UserID;
                return LoadIdentityFromUser(myUser, isAuthenticated);
            }
            // myUser is null here, so this yields an unauthenticated identity.
            return LoadIdentityFromUser(myUser, false);
        }

        /// <summary>
        /// Liefert die dem übergebenen User entsprechende
        /// gefüllte Identity.
        /// </summary>
        internal static UserIdentity LoadIdentityFromUser(User user, bool isAuthenticated)
        {
            if (user == null) { return UnauthenticatedIdentity(); }
            else { return new UserIdentity(user, isAuthenticated); }
        }

        /// <summary>
        /// Liefert den entsprechend zu übergebenen Name geladenen User.
        /// </summary>
        internal static User LoadUser(string username)
        {
            // The name is passed as a criteria operand, not spliced into a filter string. The
            // match is exact and is looked up in the global session.
            CriteriaOperator crit = new BinaryOperator("Name", username, BinaryOperatorType.Equal);
            return Session.FindObject<User>(crit);
        }

        internal static User LoadUser(int userID)
        {
            CriteriaOperator crit = new BinaryOperator("UserID", userID, BinaryOperatorType.Equal);
            return Session.FindObject<User>(crit);
        }

        /// <summary>
        /// Legt einen neuen User für den Mandanten an
        /// </summary>
        public static UserIdentity CreateIdentity(Person person, Anwender anwender, string userName, string passWord)
        {
            if (string.IsNullOrEmpty(userName))
            {
                throw new UserMinisterException("Der Benutzername muss festgelegt werden!");
            }
            if ((!person.IsValid)||(!anwender.IsValid))
            {
                throw new UserMinisterException("Die Personen- oder Anwenderdaten sind ungültig!");
            }
            // Duplicate names are rejected here. Name also carries a unique index.
            User u = LoadUser(userName);
            if (u != null)
            {
                throw new UserMinisterException("Ein Benutzer dieses Namens ist bereits vorhanden!");
            }
            // The user is created in the person's session, which need not be the global session
            // searched by LoadUser.
            u = new User(person.Session);
            u.Name = userName;
            // The PassWord setter stores the SHA256 hash, not the plain text.
            u.PassWord = passWord;
            u.Anwender = anwender;
            u.Person = person;
            // The first save runs OnSaving, which assigns UserID, Guid and CreatedBy.
            u.Save();
            // Creating a user does not log it in, so the returned identity is unauthenticated.
            return UserMinister.LoadIdentityFromUser(u, false);
        }

        /// <summary>
        /// Returns null for an unknown ID instead of an unauthenticated identity.
        /// </summary>
        public static UserIdentity GetUnauthenticatedIdentity(int userID)
        {
            User user = UserMinister.LoadUser(userID);
            if (user == null) { return null; }
            return UserMinister.LoadIdentityFromUser(user, false);
        }

        #endregion

        #region Funktionen des angemeldeten Users

        /// <summary>
        /// Der dem angemeldeten Benutzer zugehörende Anwender 
        /// </summary>
        public static Anwender CurrentAnwender
        {
            get
            {
                if (_CurrentUserIdentity.User != null)
                {
                    return _CurrentUserIdentity.User.UserAsAnwender;
                }
                return null;
            }
        }
        /// <summary>
        /// Der Anwender des angemeldeten Users.
        /// </summary>
        public static Anwender Owner
        {
            get
            {
                if (_CurrentUserIdentity.User != null)
                {
                    return _CurrentUserIdentity.User.Anwender;
                }
                return null;
            }
        }

        /// <summary>
        /// Prüft, ob der aktuelle User der im Argument genannten Rolle gehört
        /// </summary>
        public static bool IsInRole(string rolename)
        {
            if (!IsAuthenticated) { return false; }
            return CurrentUserIdentity.IsInRole(rolename);
        }

        /// <summary>
        /// Eine Liste aller Rollen
        /// </summary>
        public static System.Collections.ObjectModel.ReadOnlyCollection<IRole> ListOfAllRoles()
        {
            // New role instances are built on every call.
            return new System.Collections.ObjectModel.ReadOnlyCollection<IRole>(new List<IRole>
            {
            new Administrator(),
            new Owner(),
            new Office(),
            new Accountancy()
            } );
        }
        #endregion

        #region Verschiedenes

        /// <summary>
        /// Auf Basis des übergebenen Users die IsJustOffice-Eigenschaft
        /// von dessen Identity abfragen.
        /// </summary>
        public static bool IsJustOffice(int userID)
        {
            // For an unknown ID this reads IsJustOffice of an unauthenticated identity.
            UserIdentity ui = LoadIdentityFromUser(LoadUser(userID), false);
            return ui.IsJustOffice;
        }

        /// <summary>
        /// Liste aller UserIdentities des Systems
        /// </summary>
        public static System.Collections.ObjectModel.ReadOnlyCollection<UserIdentity> ListOfAllUsers()
        {
            // A new list is used on each call. A collection returned earlier keeps wrapping its
            // old list instead of seeing new entries.
            _UserIdentities = new List<UserIdentity>();//bei jedem Aufruf müssen sie neu ausgelesen werden
            {
                // Enumerates every User in the global session.
                using (XPCollection<User> users = new XPCollection<User>(Session))
                {
                    if (users != null)
                    {
                        foreach (User user in users)
                        {
                            _UserIdentities.Add(LoadIdentityFromUser(user, false));
                        }
                    }
                }
            }

            return new System.Collections.ObjectModel.ReadOnlyCollection<UserIdentity>(_UserIdentities);
        }

        #endregion
    }

    /// <summary>
    /// Exception für UserMinister
    /// </summary>
    public class UserMinisterException : Exception
    {
        public UserMinisterException(string message) : base(message) { }
    }
}

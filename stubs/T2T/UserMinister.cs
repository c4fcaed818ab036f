// Stand-in for the task-team library T2T (not in the tree, not served by any registry): the user it works for.
using System.Security.Principal;

namespace zalvoro.t2t
{
    /// <summary>
    /// The task team's view of the logged-in user, set by the program at login.
    /// </summary>
    public sealed class UserMinister
    {
        UserMinister() { }

        public static UserMinister T2T { get; } = new UserMinister();

        public T2TUser CurrentUser { get; private set; } = new T2TUser("");

        public void SetCurrentUser(IIdentity identity)
        {
            CurrentUser = new T2TUser(identity == null ? "" : identity.Name);
        }
    }

    public sealed class T2TUser
    {
        internal T2TUser(string userName) { UserName = userName; }

        public string UserName { get; }
    }
}

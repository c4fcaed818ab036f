/*
 * Carries the user name, password, first name and last name for a new account.
 */
namespace drametro.scheduler.desktop
{
    /// <summary>
    /// DS_PublicAPI.Requests.CreateDRAMETROUserRequest
    /// </summary>
    public struct CreateUserRequest
    {
        public string userName;
        public string password;
        public string firstName;
        public string lastName;
    }
}

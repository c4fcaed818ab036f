/*
 * User name and password, embedded in four of the request structs.
 */
namespace drametro.scheduler.desktop
{
    /// <summary>
    /// DS_PublicAPI.LoginData
    /// </summary>
    public struct LoginData
    {
        public string UserName;
        public string Password;
    }
}

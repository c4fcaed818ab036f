/*
 * Submits a proposed user name for a uniqueness check.
 */
namespace drametro.scheduler.desktop
{
    /// <summary>
    /// DS_PublicAPI.Request.IsUserNameUniqueRequest
    /// </summary>
    public struct IsUserNameUniqueRequest
    {
        public string proposedUserName;
    }
}

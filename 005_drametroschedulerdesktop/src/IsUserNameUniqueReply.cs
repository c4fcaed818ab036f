/*
 * Holds a proposed user name, whether it is unique, and error details.
 */
namespace drametro.scheduler.desktop
{
    /// <summary>
    /// DS_PublicAPI.Reply.IsUserNameUniqueReply
    /// </summary>
    public struct IsUserNameUniqueReply
    {
        public string proposedUserName;
        public bool isUserNameUnique;
        public ErrorData errorData;
    }
}

/*
 * Tells whether a user account was created, with error details.
 */
namespace drametro.scheduler.desktop
{
    /// <summary>
    /// DS_PublicAPI.Reply.CreateDRAMETROUserReply
    /// </summary>
    public struct CreateUserReply
    {
        public bool isUserCreated;
        public ErrorData errorData;
    }
}

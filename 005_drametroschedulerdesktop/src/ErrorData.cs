/*
 * Pairs an error text with a message meant for the user.
 */
namespace drametro.scheduler.desktop
{
    /// <summary>
    /// DS_PublicAPI.Reply.ErrorObject
    /// </summary>
    public struct ErrorData
    {
        public string error;
        public string userMessage;
    }
}

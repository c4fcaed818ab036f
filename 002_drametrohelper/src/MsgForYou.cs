/*
 * Declares a callback that receives a single message of any IMsg type.
 */
namespace drametro.helper
{
	public delegate void MsgForYou<T>(T msg) where T : IMsg;
}

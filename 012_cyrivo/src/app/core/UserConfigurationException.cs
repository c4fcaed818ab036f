/*
 * Raised when a user folder cannot be created; it only passes the message to CYRIVOException.
 */
using cyrivo.fso;

namespace cyrivo.app.core
{
	public class UserConfigurationException : CYRIVOException
	{
		public UserConfigurationException(string message) : base(message)
		{
		}
	}
}

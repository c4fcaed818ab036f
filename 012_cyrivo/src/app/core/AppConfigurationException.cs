/*
 * Raised when an application folder cannot be created; it only passes the message to
 * CYRIVOException.
 */
using cyrivo.fso;

namespace cyrivo.app.core
{
	public class AppConfigurationException : CYRIVOException
	{
		public AppConfigurationException(string message) : base(message)
		{
		}

	}
}

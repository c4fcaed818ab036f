/*
 * Exception for XML configuration failures, carrying a message and the underlying cause.
 */
using System;
using cyrivo.app;

namespace cyrivo.fso.xml
{
	public class XMLConfigurationException : CYRIVOException
	{
		public XMLConfigurationException(string message, Exception innerException) : base(message, innerException) { }
	}
}

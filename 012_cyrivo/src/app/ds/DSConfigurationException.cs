/*
 * Carries user-facing messages from the data-store setup code; it derives from System.Exception
 * directly.
 */
using System;
using cyrivo.fso;
using cyrivo.fso.list;

namespace cyrivo.app.ds
{
	public class DSConfigurationException : Exception
	{
		public DSConfigurationException(string message) : base(message)
		{
		}
	}
}

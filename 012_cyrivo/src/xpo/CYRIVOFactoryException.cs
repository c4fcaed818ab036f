/*
 * Exception type for the factory code that only forwards its three constructors to
 * CYRIVOException; Factory throws it for unknown type names and wraps reflection and construction
 * failures in it.
 */
using System;
using cyrivo.app;
using static cyrivo.app.CYRIVOExceptions;

namespace cyrivo.xpo
{
	/// <summary>
	/// Diese Klasse dient zur Verwendung innerhalb der CYRIVOFactory-DLL.
	/// </summary>
	public class CYRIVOFactoryException : CYRIVOException
	{
		
		#region ctor

		public CYRIVOFactoryException(string message) : base(message){}

		public CYRIVOFactoryException(Exception innerException):base(innerException){}

		public CYRIVOFactoryException(string message, Exception innerException) : base(message, innerException){}
		
		#endregion ctor
	}
}

/*
 * Defines an exception type whose constructors pass message and inner exception straight to
 * Exception, adding no state of their own.
 */
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.ViewInfo;
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace drametro.scheduler.desktop
{
	/// <summary>
	/// With no access modifier, this class is internal, so only code in the same assembly can throw
	/// or catch it by type.
	/// </summary>
	class PatientValidatorException : Exception
	{
		public PatientValidatorException()
		{
		}
		public PatientValidatorException(string message)
			: base(message)
		{
		}
		public PatientValidatorException(string message, Exception innerException) :
			base(message, innerException) { }
	}
}

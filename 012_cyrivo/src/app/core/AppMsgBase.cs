/*
 * Base for application messages: the name is the runtime type name, the signation defaults to
 * "anonym", and ToString shows the signation.
 */
using System;

namespace cyrivo.app.core
{
	/// <summary>
	/// Basis der Anwendungsnachrichten: der Name ist der Typname, die Signation ohne Angabe "anonym".
	/// </summary>
	public abstract class AppMsgBase : IAppMsg, IDisposable
	{
		private IAppMsgListener _Sender;

		protected AppMsgBase() { }

		protected AppMsgBase(IAppMsgListener sender)
		{
			_Sender = sender;
		}

		public IMsgListener Sender
		{
			get { return _Sender; }
		}

		public string Name
		{
			// A subclass such as AppMsgSerieChanged is named "AppMsgSerieChanged".
			get { return GetType().Name; }
		}

		public virtual object Signation
		{
			get { return "anonym"; }
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Disposing only drops the sender, so Sender returns null afterwards.
			_Sender = null;
		}

		public override string ToString()
		{
			return cyrivo.helper.String.IfNull(Signation);
		}
	}
}

/*
 * Base for message objects. The sender is optional, and Name reports the runtime class name, so a
 * subclass named XyzMsg yields "XyzMsg". Signation is "anonym" unless a subclass overrides it, and
 * ToString renders it through IfNull.
 */
using System;
using cyrivo.xpo;
using cyrivo.app.core;
using cyrivo.helper;

namespace cyrivo.xpo
{
	/// <summary>
	/// Zentrale Msg-Klasse, von allen anderen XXXMsg ableiten (siehe CYRIVOAppCore.Message)
	/// </summary>
	public abstract class CYRIVOMsgBase: IWWWMsg
	{
		private IWWWMsgListener _Sender;

		public CYRIVOMsgBase() { }

		public CYRIVOMsgBase(IWWWMsgListener sender)
		{
			_Sender = sender;
		}

		#region IWWWMsg Members

		public IMsgListener Sender
		{
			get { return _Sender; }
		}

		public string Name
		{
			get { return this.GetType().Name; }
		}

		public virtual object Signation
		{
			get { return "anonym"; }
		}

		#endregion

		public override string ToString()
		{
			return cyrivo.helper.String.IfNull(Signation);
		}
	}
}

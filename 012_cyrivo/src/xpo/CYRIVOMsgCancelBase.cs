using cyrivo.xpo;

namespace cyrivo.xpo
{
	/// <summary>
	/// Msg-Klasse mit PropertyCancel, von allen anderen XXXMsg ableiten, die dieses Verhalten (Cancellable) unterstützen sollen
	/// </summary>
	public abstract class CYRIVOMsgCancelBase : CYRIVOMsgBase
	{
		public CYRIVOMsgCancelBase(IWWWMsgListener sender) : base(sender) { }
		public CYRIVOMsgCancelBase() { }

		private bool _Cancel;
		/// <summary>
		/// Cancel is sticky: once a listener sets it to true, setting false later has no effect.
		/// </summary>
		public bool Cancel
		{
			get { return _Cancel; }
			set { _Cancel |= value; }
		}
	}
}

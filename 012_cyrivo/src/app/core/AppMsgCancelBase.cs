namespace cyrivo.app.core
{
	/// <summary>
	/// Anfrage, ob etwas geschehen darf: ein Empfänger, der Cancel setzt, verhindert es; zurücknehmen
	/// kann es keiner.
	/// </summary>
	public abstract class AppMsgCancelBase : AppMsgBase
	{
		private bool _Cancel;

		protected AppMsgCancelBase() { }

		protected AppMsgCancelBase(IAppMsgListener sender) : base(sender) { }

		public bool Cancel
		{
			get { return _Cancel; }
			set { _Cancel |= value; }
		}
	}
}

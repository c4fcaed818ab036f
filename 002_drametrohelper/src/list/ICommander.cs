#if CYRIVO
namespace cyrivo.helper.list
#else
namespace drametro.helper.list
#endif
{
	/// <summary>
	/// Description of ICommander.
	/// </summary>
	public interface ICommander
	{
		/// <summary>
		/// A command that can be executed and rolled back, with texts describing its outcome.
		/// </summary>
		bool Execute();
		bool Succed{get;}
		bool RollBack();
		string Description{get;}
		string SuccedText{get;}
		string ErrorText{get;}
	}
}

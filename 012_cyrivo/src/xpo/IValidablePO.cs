namespace cyrivo.xpo
{
	/// <summary>
	/// Ein PO nimmt den Validator an und ruft die Visit-Methode seines Typs auf.
	/// </summary>
	public interface IValidablePO
	{
		void Accept(IValidatorPO ivalidator);
	}
}

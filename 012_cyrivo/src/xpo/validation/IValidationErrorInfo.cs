namespace cyrivo.xpo.validation
{
	/// <summary>
	/// Liefert die Validierungsfehler, wahlweise unter dem angegebenen Objektnamen.
	/// </summary>
	public interface IValidationErrorInfo
	{
		ValidationErrorInfoList GetError();
		ValidationErrorInfoList GetError(string objectName);
	}
}

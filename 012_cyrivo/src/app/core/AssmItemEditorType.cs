namespace cyrivo.app.core
{
	/// <summary>
	/// Eingabeelement eines Assessment-Items.
	/// </summary>
	public enum AssmItemEditorType
	{
		ComboBox,
		VAS,
		GAS,
		SpinEdit,
		CheckBox,
		RichTextEdit
	}
}

/*
 * Base for string properties that register a not-empty validation.
 */
namespace cyrivo.xpo
{
	public abstract class PropertyBaseStringNotEmpty : PropertyBaseString
	{
		protected PropertyBaseStringNotEmpty() : base()
		{
			this.AddValidation("ValidationStringNotEmpty");
		}
	}
}

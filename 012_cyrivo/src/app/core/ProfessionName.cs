/*
 * A PropertyBaseString type whose class name identifies the field it holds.
 */
using cyrivo.xpo;

namespace cyrivo.app.core
{
	public class ProfessionName : PropertyBaseString
	{
		protected ProfessionName() { }
	}
}

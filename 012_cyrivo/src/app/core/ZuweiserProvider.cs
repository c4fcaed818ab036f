using System.Collections.Generic;

namespace cyrivo.app.core
{
	/// <summary>
	/// Die Zuweiser eines Anwenders zur Auswahl, Ärzte und Krankenanstalten.
	/// </summary>
	public sealed class ZuweiserProvider : List<ZuweiserEditValue>
	{
		internal ZuweiserProvider(Anwender anwender)
		{
			foreach (Zuweiser zuweiser in anwender.GetChildren(typeof(Zuweiser)))
			{
				if (zuweiser.Arzt != null || zuweiser.KrankenAnstalt != null)
					Add(new ZuweiserEditValue(zuweiser));
			}
		}
	}
}

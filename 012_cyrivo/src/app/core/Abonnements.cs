using System.Collections.Generic;

namespace cyrivo.app.core
{
	/// <summary>
	/// Die Abonnements eines Abonnenten.
	/// </summary>
	public sealed class Abonnements : List<Abonnement>
	{
		public void AddAbonnement(Abonnement abonnement)
		{
			Add(abonnement);
		}
	}
}

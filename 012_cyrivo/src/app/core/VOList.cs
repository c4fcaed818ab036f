/*
 * A List of Verordnung filled once from a Schein's Coll_Verordnung when it is built; a null Schein
 * gives an empty list.
 */
using System.Collections.Generic;

namespace cyrivo.app.core
{
	/// <summary>
	/// Die Verordnungen eines Scheins.
	/// </summary>
	public sealed class VOList : List<Verordnung>
	{
		internal VOList(Schein schein)
		{
			if (schein == null)
				return;
			foreach (Verordnung vo in schein.Coll_Verordnung)
				Add(vo);
		}

		public override string ToString()
		{
			// Joins the ToString of each Verordnung, for example "2x A, 1x B".
			return string.Join(", ", this);
		}
	}
}

/*
 * Holds the one registered provider of the current Session, which Session.CurrentSession reads.
 */
using System;

namespace drametro.scheduler
{
	public abstract class SessionMinister
	{
		private static SessionMinister _Instance;

		protected static void Register(SessionMinister sessionMinister)
		{
			// Registering the same instance again is allowed; a different one throws.
			if ((_Instance == null) || (_Instance == sessionMinister))
			{
				_Instance = sessionMinister;
			}
			else
			{
				throw new InvalidOperationException("There is already a session minister registered.");
			}
		}

		public static SessionMinister Instance
		{
			get
			{
				// Reading before any registration throws.
				if (_Instance == null)
				{
					throw new InvalidOperationException("There is no session minister registered yet.");
				}
				return _Instance;
			}
		}

		public abstract Session CurrentSession
		{
			get;
		}
	}
}

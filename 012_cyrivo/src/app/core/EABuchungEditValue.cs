using System;
using System.Collections.Generic;

namespace cyrivo.app.core
{
	// DevExpress Edit-Objekt aus dem T-EA-Template
	// = Wrapper für IEABuchung - Ausgaben/Einnnahmen
	public class EABuchungEditValue : IComparable, IDisposable
	{
		private EABuchungEditValue()
		{
		}
		protected internal EABuchungEditValue(IEABuchung einn)
		{
			EABuchung = einn;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected bool Disposed { get; private set; }
		protected virtual void Dispose(bool disposing)
		{
			// Only the reference is dropped, so IsEmpty becomes true after disposal.
			if (!Disposed && disposing)
			{
				EABuchung = null;
			}
			Disposed = true;
		}

		public IEABuchung EABuchung { get; private set; }

		public static EABuchungEditValue Empty
		{
			get
			{
				return new EABuchungEditValue();
			}
		}
		public bool IsEmpty { get { return EABuchung == null; } }

		public int CompareTo(object obj)
		{
			var other = obj as EABuchungEditValue;
			if (other != null)
			{
				// An entry with no booking date sorts before a booked one; two such entries
				// are equal. The other entry's null date is compared as a nullable.
				if (!EABuchung.GebuchtAm.HasValue)
					return other.EABuchung.GebuchtAm.HasValue ? -1 : 0;

				return EABuchung.GebuchtAm.Value.CompareTo(other.EABuchung.GebuchtAm);
			}
			throw new ArgumentException("Fremdes Object: "+obj);
		}
		public override string ToString()
		{
			if (IsEmpty)
				return "";
			
			if (EABuchung.Gebucht)
				return EABuchung.GebuchtAm.GetValueOrDefault().ToShortDateString();
			else if (EABuchung.IsValid)
			{
				if (EABuchung.BezahltAm != null)
					return "Verbuchen!";
			}
			// Nicht gebucht
			return "";
		}

	}
}

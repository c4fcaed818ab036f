/*
 * Holds card data attached to a Schein: four string fields and a date, each backed by one of the
 * property classes at the bottom, plus the owning Schein. Validation requires the Schein parent to
 * be set.
 */
using System;
using cyrivo.xpo;
using cyrivo.helper;
using DevExpress.Xpo;
using System.Drawing;

namespace cyrivo.app.core
{
	public class EKVK : CYRIVOObject
	{
		#region constructor
		protected EKVK(Session session)
			: base(session)
		{
		}
		#endregion

		#region EVSNR
		[Size(30)]
		public string EVSNR
		{
			get { return GetValue<string, EVSNR>(); }
			set { SetValue<EVSNR>(value); }
		}
		#endregion
		#region EIC
		[Size(20)]
		public string EIC
		{
			get { return GetValue<string, EIC>(); }
			set { SetValue<EIC>(value); }
		}
		#endregion
		#region EAKRO
		[Size(20)]
		public string EAKRO
		{
			get { return GetValue<string, EAKRO>(); }
			set { SetValue<EAKRO>(value); }
		}
        /// <summary>
        /// Joins the trimmed EIC and EAKRO with a dash. For example, EIC "12 " and EAKRO " AB" give
        /// "12 - AB".
        /// </summary>
        public string EICAK
        {
            get { return string.Format("{0} - {1}", helper.String.IfNull(EIC).Trim(), helper.String.IfNull(EAKRO).Trim()); }
        }
		#endregion
		#region EKNR
		[Size(25)]
		public string EKNR
		{
			get { return GetValue<string, EKNR>(); }
			set { SetValue<EKNR>(value); }
		}
		#endregion
		#region EAEND
		public DateTime? EAEND
		{
			get { return GetValue<DateTime?, EAEND>(); }
			set { SetValue<EAEND>(value); }
		}
		#endregion

		#region Schein
		/// <summary>
		/// The setter is private, so other code cannot reassign the owning Schein.
		/// </summary>
		[Association, Persistent("FK_Schein")]
		public Schein Schein { get { return GetParent<Schein>(); } private set { SetParent<Schein>(value); } }
		#endregion

		/// <summary>
		/// Adds the parent check before the base validations run.
		/// </summary>
		protected override bool OnValidating(CYRIVOValidationList validationList)
		{
			validationList.AddCYRIVOValidation(new CYRIVOValidationParentIsNotNull(this, "Schein"));
			return base.OnValidating(validationList);
		}
	}

	#region properties
	public class EVSNR : PropertyBaseStringNotEmpty
	{
		public EVSNR()
		{
		}
	}
	public class EIC : PropertyBaseStringNotEmpty
	{
		public EIC()
		{
		}
	}
	public class EAKRO : PropertyBaseStringNotEmpty
	{
		public EAKRO()
		{
		}
	}
	public class EKNR : PropertyBaseStringNotEmpty
	{
		public EKNR()
		{
		}
	}
	public class EAEND : PropertyBaseDateTimeNotEmpty
	{
		public EAEND()
		{
		}
	}
	#endregion
}

/*
 * Lets XPO store a System.Drawing.Color in an Int32 column as its packed ARGB value and read it
 * back. Any other value type maps to null in either direction.
 */
using System;
using System.Drawing;
using DevExpress.Xpo.Metadata;

namespace cyrivo.xpo
{
	public class ColorValueConverter: ValueConverter
	{
		#region –°–í–û–ô–°–¢–í–ê
		public override System.Type StorageType
		{
			get
			{
				return typeof(Int32);
			}
		}
		#endregion

		#region –ú–ï–¢–û–î–´

		public override object ConvertToStorageType(object value)
		{
			if(!(value is Color)) return null;

			// Packs alpha, red, green and blue into one int: Color.Red gives 0xFFFF0000, stored as
			// -65536.
			return ((Color)value).ToArgb();
		}

		public override object ConvertFromStorageType(object value)
		{
			if(!(value is Int32)) return null;

			return Color.FromArgb((Int32)value);
		}
		#endregion
	}
}

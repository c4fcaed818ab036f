/*
 * Exposes a boolean view of a numeric property held by the parent object: any nonzero stored value
 * reads as true, and writes store 1 or 0. Without a parent, both the current and original values
 * read as false.
 */
using System;

namespace cyrivo.xpo {
	/// <summary>
	/// Boolean class, meant to be derived into an instance.
	/// </summary>
	public abstract class PropertyBaseBool : PropertyBase, IValidablePO {
		protected PropertyBaseBool() { }
		[System.ComponentModel.Browsable(true), System.ComponentModel.DefaultValue(false)]
		public bool Value {
			get {
				if (Parent == null) {
					return false;
				}
				if (Convert.ToInt64(Parent.PeekPropertyValueNumeric(PropertyName)) != 0) {
					return true;
				}
				return false;
			}
			set {
				// Skips the write when the value is unchanged or the property is not editable, so
				// nothing is pushed to the parent.
				if (Value == value || !IsEditable) {
					return;
				}
				Parent.PushPropertyValue(PropertyName, new long?(value ? 1L : 0L));
			}
		}
		public bool OriginalValue {
			get {
				if (Parent == null) {
					return false;
				}
				if (Convert.ToInt64(Parent.PeekOriginalPropertyValueNumeric(PropertyName)) != 0) {
					return true;
				}
				return false;
			}
		}
		/// <summary>
		/// Dirty only when the stored value and the original value differ as booleans.
		/// </summary>
		public override bool IsDirty => !(OriginalValue == Value);
		public override bool HasValue => true;
		public override Type ValueType => GetValueType();
		public static new Type GetValueType() => typeof(bool);
		void IValidablePO.Accept(IValidatorPO ivalidator) => ivalidator.Visit(this);
		public override string ToString() => Value.ToString();
	}
}

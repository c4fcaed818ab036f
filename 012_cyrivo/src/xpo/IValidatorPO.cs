namespace cyrivo.xpo
{
	/// <summary>
	/// Prüft ein PO mit seinem Wert im richtigen Typ.
	/// </summary>
	public interface IValidatorPO
	{
		void Visit(PropertyBaseString propertybase);
		void Visit(PropertyBaseDateTime propertybase);
		void Visit(PropertyBaseDouble propertybase);
		void Visit(PropertyBaseLong propertybase);
		void Visit(PropertyBaseInt propertybase);
		void Visit(PropertyBaseBool propertybase);
		void Visit(PropertyBaseDecimal propertybase);
	}
}

using cyrivo.xpo;
using cyrivo.xpo.factory;

using cyrivo.app.core;

namespace  cyrivo.app.core{
/// <summary>
/// <para>Die Warteliste ist eine Liste von Person-OID.</para>
/// </summary>
public class Warteliste: cyrivo.helper.list.KeyedList<int, CYRIVOObject>
{
    public Warteliste() { }
}
}//End namespace

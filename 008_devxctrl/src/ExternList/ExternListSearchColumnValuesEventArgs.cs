using System;
using cyrivo.app.list;

namespace devx.ctrl
{
    /// <summary>
    /// Ergebnis der Suche nach dem gewählten Wert: die Spalten der Liste und die Werte der gefundenen Zeile (leer,
    /// wenn kein Wert gewählt ist), damit etwa ein Formular aus der Postleitzahl den Ort übernimmt.
    /// </summary>
    public sealed class ExternListSearchColumnValuesEventArgs : EventArgs
    {
        public readonly IExternList ExternList;
        public readonly string[] Columns;
        public readonly object[] Values;

        public ExternListSearchColumnValuesEventArgs(IExternList externList, string[] columns, object[] values)
        {
            ExternList = externList;
            Columns = columns;
            Values = values;
        }
    }
}

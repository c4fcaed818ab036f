using System;
using System.Collections.Generic;

#if CYRIVO
namespace cyrivo.helper.list
#else
namespace drametro.helper.list
#endif
{
    /// <summary>
    /// Hält die Werte eines Objekts, nach Namen, Schritt für Schritt, damit Änderungen zurückgenommen
    /// (UnDo) und wiederholt (ReDo) werden können. Alle Werte, gleich welchen Typs, liegen in einem
    /// StripStackObject; UnDo und ReDo melden jeden geänderten Wert einmal über UnDoEvent.
    /// </summary>
    public sealed class UnDoStack : IDisposable
    {
        private StripStackObject<List<Object>> _StripStack;

        /// <param name="undoLevel">UndoLevel: so viele Schritte nimmt ein UnDo(UndoLevel) zurück, also alle
        /// Änderungen bis dahin; ältere Schritte bleiben trotzdem gespeichert.</param>
        public UnDoStack(int undoLevel)
        {
            UndoLevel = (byte)undoLevel;
            _StripStack = new StripStackObject<List<Object>>(this);
        }

        public event UnDoEventHandler UnDoEvent;

        internal void pRaiseUnDoEvent(string key, Object newValue, Object oldValue)
        {
            UnDoEvent?.Invoke(new UnDoEventArgs(key, newValue, oldValue));
        }

        public byte UndoLevel { get; set; }

        /// <summary>
        /// Anzahl der Änderungen seit den Originalwerten, die zurückgenommen werden können.
        /// </summary>
        public int EditLevel => _StripStack.EditLevel;

        public bool IsDirty => _StripStack.EditLevel > 0;
        public void Clear() => _StripStack.Purge();

        #region Originalwerte, nur bevor der erste Wert geändert wird
        public void PushOriginalObject(string key, Object value) => _StripStack.PushOriginalObject(key, value);
        public void PushOriginalNumeric(string key, Object value) => _StripStack.PushOriginalObject(key, value);
        public void PushOriginalString(string key, string value) => _StripStack.PushOriginalObject(key, value);
        public void PushOriginalDecimal(string key, decimal? value) => _StripStack.PushOriginalObject(key, value);

        public Object PeekOriginalObject(string key) => _StripStack.PeekOriginalObject(key);
        public Object PeekOriginalNumeric(string key) => _StripStack.PeekOriginalObject(key);
        public string PeekOriginalString(string key) => (string)_StripStack.PeekOriginalObject(key);
        public decimal? PeekOriginalDecimal(string key) => (decimal?)_StripStack.PeekOriginalObject(key);
        #endregion

        #region Aktuelle Werte; Push liefert false, wenn der Wert gleich bleibt
        public bool PushObjectValue(string key, Object value) => _StripStack.PushObject(key, value);
        public bool PushNumericValue(string key, Object value) => _StripStack.PushObject(key, value);
        public bool PushStringValue(string key, string value) => _StripStack.PushObject(key, value);
        public bool PushDecimalValue(string key, decimal? value) => _StripStack.PushObject(key, value);

        public Object PeekObjectValue(string key) => _StripStack.PeekObject(key);
        public Object PeekNumericValue(string key) => _StripStack.PeekObject(key);
        public string PeekStringValue(string key) => (string)_StripStack.PeekObject(key);
        public decimal? PeekDecimalValue(string key) => (decimal?)_StripStack.PeekObject(key);
        #endregion

        public bool UnDo(int steps) => _StripStack.Undo(steps);

        public bool ReDo(int steps) => _StripStack.Redo(steps);

        public void Dispose()
        {
            if (_StripStack == null) return;
            _StripStack.Dispose();
            _StripStack = null;
            UnDoEvent = null;
        }
    }
}

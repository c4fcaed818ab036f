using System;
using System.Collections.Generic;

#if CYRIVO
namespace cyrivo.helper.list
#else
namespace drametro.helper.list
#endif
{
	/// <summary>
	/// Kann mit Objekten unterschiedlicher Typen, Objekte nicht von einander subklassierenfür die ValueStrips gefüttert werden.
	/// </summary>
	internal sealed class StripStackObject<T> : Stack<T>, IStripStack, IDisposable where T: List<Object>
	{
		/// <summary>
		/// Index i of every value strip belongs to _MapKeyToIndex[i]. The bottom strip is always
		/// the original values, so the stack never holds fewer than one strip.
		/// </summary>
		private readonly List<string> _MapKeyToIndex = new List<string>();
		private Stack<List<Object>> _ReDoStack;
		private Stack<string> _ReDoValueKey;
		private List<Object> _OriginalValueStrip;
		private UnDoStack _Parent;
		private bool _InitializingDone;

		public StripStackObject(UnDoStack parent)
			: base()
		{
			_Parent = parent;
			_OriginalValueStrip = new List<Object>();
			// This is the base level. EditLevel counts only the strips pushed above it.
			base.Push(_OriginalValueStrip as T);
		}

		/// <summary>
		/// Pops and clears every strip, the original included. Purge relies on this to drop all
		/// levels below the current one.
		/// </summary>
		public void Dispose()
		{
			do {
				System.Collections.IList t = (System.Collections.IList) Pop();
				if (t!=null) t.Clear();
			} while (Count>0);
		}

		public int EditLevel
		{
			get{
				// With the original plus two pushed edits this gives 2.
				return base.Count-1;
			}
		}

		/// <summary>
		/// Keeps only the current strip and makes it the new original, so that state can no longer
		/// be undone.
		/// </summary>
		public void Purge()
		{
			if (Count<2) return; // Es muss immer mindestens der originalwert am Stack bleiben.
			T top = base.Pop();
			Dispose();
			base.Push(top);
			if (_OriginalValueStrip!=null) _OriginalValueStrip.Clear();
			_OriginalValueStrip=(List<Object>)top;
		}

		/// <summary>
		/// A new key gets the next index and a null slot, but only in the top strip. Lower strips
		/// stay shorter, which is how Undo sees that a key was added.
		/// </summary>
		private void pEnsureIndexExists(string tKey)
		{
			if (!_MapKeyToIndex.Contains(tKey))
			{
				_MapKeyToIndex.Add(tKey);
				Peek().Add(null);
			}
		}
		private int pGetIndexForKey(string tKey)
		{
			pEnsureIndexExists(tKey);
			for (int vi=0;vi<_MapKeyToIndex.Count;vi++)
			{
				if (_MapKeyToIndex[vi]==tKey) return vi;
			}
			throw new IndexOutOfRangeException();
		}

		public Object PeekObject(string tKey)
		{
			int vIndex = pGetIndexForKey(tKey);
			return Peek()[vIndex];
		}


		/// <summary>
		/// The index may only be registered in the top strip, so writing into a shorter strip
		/// throws.
		/// </summary>
		private void pContainsIndexEnsureWrite(List<Object> valuestrip, string tKey, Object tValue)
		{
			int vIndex = pGetIndexForKey(tKey);
			if (vIndex>valuestrip.Count-1)
			{
				throw new Exception("Doch ein toter Code");
			}
			valuestrip[vIndex] = tValue;
		}

		/// <summary>
		/// Shallow copy: the new level shares the value objects with the level below.
		/// </summary>
		private static List<Object> pCloneStrip(List<Object> strip)
		{
			List<Object> vStripClone = new List<object>(strip.Count);
			strip.ForEach((value)=>{vStripClone.Add(value);});
			return vStripClone;
		}
		/// <summary>
		/// Der type muss von die Super Class unterstützt werden.
		/// </summary>
		public bool PushObject(string tKey, Object tValue)
		{
			// From here on PushOriginalObject throws.
			_InitializingDone = true;
			// Reading first registers the key, so the top strip and its clone both have its slot.
			Object vOldValue = PeekObject(tKey);
			// No new level is pushed when the value is unchanged by Equals, checked from both
			// sides.
			if (vOldValue==null & tValue==null) return false;
			if (vOldValue!=null && vOldValue.Equals(tValue)) return false;
			if (tValue!=null && tValue.Equals(vOldValue)) return false;
			
			List<Object> vStripClone = pCloneStrip((List<Object>) Peek());
			pContainsIndexEnsureWrite(vStripClone,tKey,tValue);
			Push((T)vStripClone);
			// A new edit discards the redo history.
			if (_ReDoStack!=null) _ReDoStack.Clear();
			return true;
		}

		public void PushOriginalObject(string tKey, object tValue)
		{
			// Kann nur expzliti nur am Anfang gesetzt werden und darf danach nicht mehr geändert werden.
			if (_InitializingDone)
			{
				throw new InvalidOperationException("Der Originalwert muss anfangs gesetzt werden.");
			}
			// Before any PushObject the top strip is the original one, so the new key's slot lands
			// in the original strip.
			pContainsIndexEnsureWrite(_OriginalValueStrip,tKey,tValue);
		}

		public Object PeekOriginalObject(string tKey)
		{
			int vIndex = pGetIndexForKey(tKey);
			// A key first used after an edit has no slot in the shorter original strip: no original value.
			return vIndex < _OriginalValueStrip.Count ? _OriginalValueStrip[vIndex] : null;
		}
		#region UnDo

		/// <summary>
		/// Each collected entry is passed as key, new value, old value.
		/// </summary>
		private void pRaiseUnDoEvents(Dictionary<string, Object[]> undoEventsCollection)
		{
			foreach(var item in undoEventsCollection)
			{
				_Parent.pRaiseUnDoEvent(item.Key,item.Value[0],item.Value[1]);
			}
		}

		/// <summary>
		/// Slots are compared by reference, not Equals, and the first differing index is returned.
		/// Only the slots both strips hold are compared; when they agree, a longer strip names the
		/// key added at its level, its last index. Throws when the strips have the same length and
		/// no slot differs.
		/// </summary>
		private int pCompareValueStrips(out bool isdifferentlength, List<object> oldValueStrip, List<object> newValueStrip)
		{
			isdifferentlength=false;
			for (int vi=0;vi<Math.Min(oldValueStrip.Count,newValueStrip.Count);vi++)
			{
				if (oldValueStrip[vi]!=newValueStrip[vi])
				{
					return vi;
				}
			}
			if (oldValueStrip.Count!=newValueStrip.Count)
			{
				isdifferentlength=true;
				return ((oldValueStrip.Count>newValueStrip.Count)?oldValueStrip.Count:newValueStrip.Count)-1;
			}
			throw new IndexOutOfRangeException();
		}

		/// <summary>
		/// The first entry for a key keeps its oldest value and later steps only replace the new
		/// one. Example: X edited 1→2→3, then Undo(2) gives steps (2, old 3) and (1, old 3), raised
		/// once as (1, 3).
		/// </summary>
		private void pCollectUnDoEventsOnlyOnce(Dictionary<string,Object[]> undoEventsCollection, string changedValueKey, Object newValue, Object oldValue)
		{
			if (!undoEventsCollection.ContainsKey(changedValueKey))
			{
				undoEventsCollection.Add(changedValueKey, new Object[]{newValue, oldValue});
				return;
			}
			Object[] vUnDoEventArgs;
			undoEventsCollection.TryGetValue(changedValueKey, out vUnDoEventArgs);
			// den Wert überschreiben, damit das Alteste oldValue erhalten bleibt.
			undoEventsCollection.Remove(changedValueKey);
			vUnDoEventArgs[0]=newValue;
			undoEventsCollection.Add(changedValueKey, vUnDoEventArgs);
		}

		private void pCollectUnDoEvent(Dictionary<string,object[]> undoEventsCollection, List<Object> undoValueStrip, List<Object> newValueStrip)
		{
			bool isdifferentlength;
			int vChangedIndex = pCompareValueStrips(out isdifferentlength, undoValueStrip, newValueStrip);
			Object vNewValue = isdifferentlength?null:newValueStrip[vChangedIndex];
			Object vOldValue = undoValueStrip[vChangedIndex];
			string vChangedValueKey = _MapKeyToIndex[vChangedIndex];
			pCollectUnDoEventsOnlyOnce(undoEventsCollection, vChangedValueKey, vNewValue, vOldValue);
		}

		private void pPushReDoValueKey()
		{
			if (_ReDoValueKey==null) _ReDoValueKey=new Stack<string>();
			_ReDoValueKey.Push(_MapKeyToIndex[_MapKeyToIndex.Count-1]);
		}

		/// <summary>
		/// When the popped strip is longer, its last key was added by that edit. The key is dropped
		/// and saved on a stack so Redo can restore it in LIFO order.
		/// </summary>
		private void pShrinkMapKeyToIndex(List<object> undoValueStrip, List<object> newValueStrip)
		{
			if (undoValueStrip.Count>newValueStrip.Count)
			{
				pPushReDoValueKey();
				_MapKeyToIndex.Remove(_MapKeyToIndex[_MapKeyToIndex.Count-1]);
			}
		}

		/// <summary>
		/// Steps beyond the available edits are ignored. Events are raised once after all steps,
		/// and the result is true only if some key changed.
		/// </summary>
		public bool Undo(int steps)
		{
			if (Count<=1) return false;
			if (steps<1) return false;
			if (_ReDoStack==null) _ReDoStack = new Stack<List<Object>>();
			Dictionary<string, Object[]> vUndoEventsCollection = new Dictionary<string, object[]>();

			for (int vi=0;vi<steps;vi++)
			{
				if (Count<=1) break;
				List<Object> vValueStrip = (List<Object>) Pop();
				List<Object> vValueStripNew = (List<Object>) Peek();
				pCollectUnDoEvent(vUndoEventsCollection, vValueStrip, vValueStripNew);
				pShrinkMapKeyToIndex(vValueStrip, vValueStripNew);
				// Popped strips go to the redo stack in order, so Redo replays the latest undone
				// edit first.
				_ReDoStack.Push(vValueStrip);
			}
			pRaiseUnDoEvents(vUndoEventsCollection);
			return vUndoEventsCollection.Count>0;
		}
		#endregion
		#region ReDo
		/// <summary>
		/// Arguments are swapped compared with Undo: the redo strip supplies the new value.
		/// </summary>
		private void pCollectReDoEvent(Dictionary<string,Object[]> redoEventsCollection, List<Object> redoValueStrip, List<Object> oldValueStrip) {
			bool isdifferentlength;
			int vChangedIndex = pCompareValueStrips(out isdifferentlength, oldValueStrip, redoValueStrip);
			Object vOldValue = isdifferentlength?null:oldValueStrip[vChangedIndex];
			Object vReDoValue = redoValueStrip[vChangedIndex];
			string vChangedValueKey = _MapKeyToIndex[vChangedIndex];
			// bei Redo anders rum als beim Undo verkehrt herum
			pCollectUnDoEventsOnlyOnce(redoEventsCollection, vChangedValueKey, vReDoValue, vOldValue);

		}

		/// <summary>
		/// Restores the key that pShrinkMapKeyToIndex removed for this level.
		/// </summary>
		private void pGrowMapKeyToIndex(List<object> vReDoValueStrip, List<object> vOldValueStrip) {
			if (vReDoValueStrip.Count>vOldValueStrip.Count) {
				_MapKeyToIndex.Add(_ReDoValueKey.Pop());
			}
		}

		public bool Redo(int steps)
		{
			if (_ReDoStack==null||_ReDoStack.Count==0) return false;
			if (steps<1) return false;
			Dictionary<string, Object[]> vRedoEventsCollection = new Dictionary<string, object[]>();

			for (int vi=0;vi<steps;vi++) {
				if (_ReDoStack.Count==0) break;
				List<Object> vReDoValueStrip = _ReDoStack.Pop();
				List<Object> vOldValueStrip = (List<Object>) Peek();
				pCollectReDoEvent(vRedoEventsCollection, vReDoValueStrip, vOldValueStrip);
				pGrowMapKeyToIndex(vReDoValueStrip, vOldValueStrip);
				// Stack.Push is used directly, not PushObject, so the remaining redo history is
				// kept.
				Push((T)vReDoValueStrip);
			}
			pRaiseUnDoEvents(vRedoEventsCollection);
			return vRedoEventsCollection.Count>0;
		}
		#endregion
	}
}

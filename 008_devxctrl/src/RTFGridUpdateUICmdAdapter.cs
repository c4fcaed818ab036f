/*
 * Keeps registered toolbar states in step with a RichEditControl. Each state's Enabled/Checked is
 * refreshed from a newly created command for its RichEditCommandId when it is added, on every
 * selection change, and after any command has run. A state's Execute event runs that command. The
 * adapter holds event subscriptions on the control and on every state, so Dispose has to release
 * them.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraRichEdit;

namespace devx.ctrl
{
    /// <summary>
    /// Verbindet die angemeldeten Schaltzustände einer Symbolleiste mit dem RichEditControl: UpdateUI übernimmt
    /// Enabled/Checked aus dem Befehl jedes Zustands, Execute eines Zustands führt seinen Befehl aus. Jeder Zustand
    /// wird einmal angemeldet.
    /// </summary>
    internal sealed class RTFGridUpdateUICmdAdapter : IDisposable
    {
        private RichEditControl _RichEditControl;
        private readonly List<ICmdRTFGridUIState> _States = new List<ICmdRTFGridUIState>();

        public RTFGridUpdateUICmdAdapter(RichEditControl richEditControl)
        {
            _RichEditControl = richEditControl;
            _RichEditControl.SelectionChanged += pSelectionChanged;
        }

        public void Add(ICmdRTFGridUIState state)
        {
            // A second Add of the same state is ignored, so its Execute handler is never attached
            // twice.
            if (_States.Contains(state)) return;
            _States.Add(state);
            state.Execute += pExecute;
            // Syncs the new state at once rather than waiting for the next selection change.
            pUpdate(state);
        }

        public void Remove(ICmdRTFGridUIState state)
        {
            if (!_States.Remove(state)) return;
            state.Execute -= pExecute;
        }

        public void UpdateUI()
        {
            _States.ForEach(pUpdate);
        }

        private void pUpdate(ICmdRTFGridUIState state)
        {
            _RichEditControl.CreateCommand(state.RichEditCommandId).UpdateUIState(state);
        }

        private void pExecute(object sender, UIStateExecuteEventArgs e)
        {
            var state = (ICmdRTFGridUIState)sender;
            _RichEditControl.CreateCommand(state.RichEditCommandId).Execute();
            // Running a command can change what other states reflect, so all states are refreshed,
            // not only the sender.
            UpdateUI();
        }

        private void pSelectionChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        public void Dispose()
        {
            // Returns early on a second Dispose, because the control reference is already null by
            // then.
            if (_RichEditControl == null) return;
            _RichEditControl.SelectionChanged -= pSelectionChanged;
            foreach (ICmdRTFGridUIState state in _States) state.Execute -= pExecute;
            _States.Clear();
            _RichEditControl = null;
        }
    }
}

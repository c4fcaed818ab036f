using System;
using System.Collections.Generic;
#if CYRIVO
namespace cyrivo.helper.list
#else
namespace drametro.helper.list
#endif
{
    /// <summary>
    /// Ist die Steuerung für mehrere Kommandos, die als <see cref="Commander"/> formuliert werden.
    /// </summary>
    public class CommandList
    {
        /// <summary>
        /// Intere Liste die die Kommandos vorhält.
        /// </summary>
        List<ICommander> _CommanderList;

        /// <summary>
        /// Intere Aufzählung für die Statusfortschritte beim Ausführen der Kommandos.
        /// </summary>
        CommanderState _State;

        /// <summary>
        /// Fortschrittswert
        /// </summary>
        int _Progress;

        /// <summary>
        /// Eventhandler, wenn die Kommandos aufgerufen werden.
        /// </summary>
        private CommandListEventHandler _EventHandler;


        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="CommandList"/> Klasse.
        /// </summary>
        public CommandList()
        {
            _CommanderList = new List<ICommander>();
        }
        

        /// <summary>
        /// Fügt der Liste ein <see cref="Commander"/>-Element hinzu (wenn es noch nicht in der aktuellen Liste vorhanden ist).
        /// </summary>
        /// <param name="commander">Der Commander, der hinzugefügt werden soll.</param>
        public void Add(ICommander commander)
        {
            // Contains uses Equals, so a second Add of the same commander is silently ignored.
            if (!_CommanderList.Contains(commander))
                _CommanderList.Add(commander);
        }

        /// <summary>
        /// Fügt ein <see cref="Commander"/>-Element an einem bestimmten Index ein
        /// (wenn es noch nicht in der aktuellen Liste vorhanden ist).
        ///<para>Die Methode verwendet auch <see cref="List{T}.Insert"/> intern.</para>
        /// </summary>
        /// <param name="commander">Der hinzuzufügende Commander.</param>
        public void Insert(int index, ICommander commander)
        {
            // Duplicates are ignored as in Add. An index beyond Count throws.
            if (!_CommanderList.Contains(commander))
                _CommanderList.Insert(index, commander);
        }

        /// <summary>
        /// Entfernung den angegebenen <see cref="Commander"/>-Instanz von der Liste.
        /// </summary>
        public void Remove(ICommander commander)
        {
            _CommanderList.Remove(commander);
        }

        /// <summary>
        /// Index des <see cref="Commander"/>-Objektes.
        /// </summary>
        public ICommander this[int index]
        {
            get { return _CommanderList[index]; }
        }

        /// <summary>
        /// Führt die Funktionen der Eintraege in der Liste von Anfang an der Reihe nach aus.
        /// Liefert false, wenn einer davon scheitert.
        /// </summary>
        public bool Execute()
        {
            bool myResult = true;
            // Each run counts from the first command again. Events carry the 1-based progress
            // value.
            _Progress = 0;
            foreach (ICommander cmd in _CommanderList)
            { _Progress++;
                _State = CommanderState.Executing;
                pRaiseEvent(cmd, _Progress);
                if (!cmd.Execute())
                {
                    myResult = false;
                    _State = CommanderState.Aborted;

                    pRaiseEvent(cmd, _Progress);
                    // The run stops at the failed command; _State stays Aborted, so RollBack can
                    // follow.
                    break;
                }
                else
                { _State = CommanderState.Finished;
                  pRaiseEvent(cmd, _Progress);
                }
            }
            return myResult;
        }
        /// <summary>
        /// Aktueller Ausführungsstatus der Kommandos.
        /// </summary>
        public CommanderState State
        {
            get { return _State; }
        }

        /// <summary>
        /// Rollt die ausgeführten Kommandos zurück; nur nach einem Fehler möglich.
        /// </summary>
        public void RollBack()
        {
            // Only allowed while State is Aborted. Any other state throws.
            if (State != CommanderState.Aborted)
            { throw new CommandListException("Rollback nur nach Fehler möglich!"); }
            _State = CommanderState.RollBack;

            // Walks back from Progress - 1 down to 0. Example: Progress 3 rolls back indices 2, 1,
            // 0. Events carry the 1-based position, as during Execute.
            for (int x = Progress - 1; x >= 0; x--)
            { pRaiseEvent(_CommanderList[x], x + 1);
                // The first failed rollback throws, and State is left at RollBack.
                if (!_CommanderList[x].RollBack())
                { throw new CommandListException("Rollback misslungen: " + _CommanderList[x].Description); }
            }
            // Back to Aborted, so RollBack may be called again.
            _State = CommanderState.Aborted;
        }

        /// <summary>
        /// Fortschritt der Ausführung zurück.
        /// </summary>
        public int Progress
        {
            get { return _Progress; }
        }

        /// <summary>
        /// Gibt die Anzahl der in dieser Liste enthaltenen Kommandos zurück.
        /// </summary>
        public int Count
        {
            get { return _CommanderList.Count; }
        }


        /// <summary>
        /// Ereignis, das beim Ausführen oder Rollback der Kommandos ausgelöst.
        /// </summary>
        public event CommandListEventHandler CommandListExecuting
        {
            add { _EventHandler += value;}
            remove { _EventHandler -= value; }
        }

        /// <summary>
        /// Initialisiert das Event.
        /// </summary>
        private void pRaiseEvent(ICommander sender, int index)
        {
            if (_EventHandler != null)
                _EventHandler(new CommandListEventArgs(sender, index, State));
        }

        /// <summary>
        /// Dient als Hashfunction für die <see cref="CommandList"/>-Instanz.
        /// </summary>
        public override int GetHashCode()
        {
            // List<T> does not override GetHashCode, so this depends on the inner list instance,
            // not its contents.
            return _CommanderList.GetHashCode();
        }

    }
    #region Subclass CommandList-Exception
    /// <summary>
    /// CommandlistException-Klasse.
    /// </summary>
    public class CommandListException : Exception
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="CommandListException"/> Klasse.
        /// </summary>
        /// <param name="message">Die Fehlermeldung, die die Ursache der Exception beschreibt.</param>
        public CommandListException(string message)
            : base(message)
        { }
    }
    #endregion
    #region CommandList-Eventargs
    /// <summary>
    /// Wird von der <see cref="CommandList"/> Klasse für die Aufrufe der <see cref="Commander"/>-Instanzen verwendet.
    /// </summary>
    public sealed class CommandListEventArgs : EventArgs
    {
        /// <summary>
        /// Aktueller <see cref="Commander"/>, der aufgerufen oder sonstwie bereit zu ändern ist.
        /// </summary>
        public ICommander Sender;

        /// <summary>
        /// Aktueller Durchlaufstand (analog einem Schleifenwertzähler)
        /// </summary>
        public int Index;

        /// <summary>
        /// Aktueller Status der <see cref="CommandList"/>-Instanz.
        /// </summary>
        public CommanderState State;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="CommandListEventArgs"/> Klasse.
        /// </summary>
        public CommandListEventArgs(ICommander sender, int index, CommanderState state)
        {
            Sender = sender;
            Index = index;
            State = state;
        }
    }
    #endregion
}

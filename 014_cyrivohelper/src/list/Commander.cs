using System;

namespace cyrivo.helper.list
{
    /// <summary>
    /// Stellt eine Kommandozentrale dar, die es ermöglicht Kommandos mit closures als Argumente an diese zu übergeben. 
    /// Die Commander-Instanzen können einer <see cref="CommandList"/> hinzugefügt werden, welche dann die Steuerung dieser übernimmt.
    /// </summary>
    public class Commander : ICommander 
    {
        private Func<bool> _Executer;
        private Func<bool> _RollBack;
        private bool _Succed;
        private string _Description;
        private string _SuccedText;
        private string _ErrorText;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="Commander"/>-Klasse.
        /// </summary>
        /// <param name="executer">funcPointer-Ausführer des Hauptprocedere</param>
        /// <param name="rollBack">funcPointer-Ausführer des Rollback</param>
        /// <param name="description">Beschreibung des ausgeführen Codes.</param>
        public Commander(Func<bool> executer, Func<bool> rollBack, string description)
        {
            // Neither delegate is checked. Execute and RollBack call Invoke on them directly, so
            // both must be non-null.
            _Executer = executer;
            _RollBack = rollBack;
            _Description = description;
        }


        /// <summary>
        /// Führt das Kommando aus
        /// </summary>
        public bool Execute()
        {
            // Succed always reflects the most recent Execute result.
            _Succed = _Executer.Invoke();
            return _Succed;
        }

        /// <summary>
        /// Rollt das Ausgeführte zurück.
        /// </summary>
        public bool RollBack()
        {
            // Succed is cleared before the rollback runs, whatever the rollback returns.
            _Succed = false;
            return _RollBack.Invoke();
        }

        /// <summary>
        /// Gibt zurück ob das Kommando ausgeführt wurde oder nicht.
        /// </summary>
        public bool Succed
        {
            get { return _Succed; }
        }

        /// <summary>
        /// Gibt eine Beschreibung des Kommandos zurück.
        /// <remarks>Bsp.: "Prüft ob ihr Fahrstuhl in den letzten fünf Minuten den ersten Stock passiert hat." Beschreibung erklärt was getan wird, aber meistens noch nicht das Ergebnis.</remarks>
        /// </summary>
        public string Description
        {
            get { return _Description; }
        }
        /// <summary>
        /// Gibt zurück was passieren soll, wenn das Kommando erfolgreich war.
        /// <remarks>versinnbildlicht so auch indirekt den &lt;Succed&gt;-Zustand und erklärt so diesen umso besser.</remarks>
        /// <remarks>Ist dafür gedacht ein Ergebnis wie "Ihr Fahrstuhl ist im Erdgeschoss zum Stillstand gekommen." zu definieren.</remarks>
        /// </summary>
        public string SuccedText
        {
            get { return _SuccedText; }
            set { _SuccedText = value; }
        }

        /// <summary>
        /// Gibt zurück was passieren soll, wenn das Kommando gescheitert ist.
        /// <remarks>Ist dafür gedacht ein Stati anzuzeigen wie "Ihr Fahrstuhl prügelt sich immernoch im e3-Keller durch die Rostschutz-Schichten."</remarks>
        /// </summary>
        public string ErrorText
        {
            get { return _ErrorText; }
            set { _ErrorText = value; }
        }

        /// <summary>
        /// Stringrepräsentation dieser Instanz.
        /// </summary>
        /// <returns>Liefert die <see cref="Description"/>-Eigenschaft zurück.</returns>
        public override string ToString()
        {
            return Description;
        }
    }
}

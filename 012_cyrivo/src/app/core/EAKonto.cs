/*
 * Stores an account entry for one user: a four-character Kontierung and a Bezeichnung, linked to
 * the user through the integer key FK_Anwender. The user object can only be set while the entry is
 * new. When XPO loads an entry, the user is looked up from that key in the global session. A
 * nested validator rejects a Kontierung that another entry in
 * FinanzMinister.Finanz.GetKontenRahmen for the same user already has. IsInUse checks EAEinnahme
 * and EAAusgabe records with the same user key and Kontierung, and IsDeletable depends on it.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using System;
using cyrivo.xpo;

namespace cyrivo.app.core {

  public class EAKonto : CYRIVOObject {
    protected EAKonto(Session session) : base(session) {
      // Registers the duplicate check on Kontierung by the validator's class name; the validator
      // finds this entry again through ParentPO.Parent.
      AddValidation("Kontierung", typeof(ValidationStringIsNotMemberKonto).Name);
    }
    /// <summary>
    /// Das in das Anwender-Objekt konvertierte 'FK_Anwender' (wird auch von XPO geladen).
    /// </summary>
    Anwender _Anwender;
    /// <summary>
    /// -1 means no user yet; the FK_Anwender setter only accepts keys of 1 or more, and IsInUse
    /// treats anything below 1 as unused.
    /// </summary>
    int _FK_Anwender = -1;
    [NonPersistent()]
    public Anwender Anwender {
      get {
        return _Anwender;
      }
      set {
        // Once the entry is no longer new, a new user is silently ignored instead of raising an
        // error.
        if (!IsNew)
          return;
        _Anwender = value;
        // Needs a non-null value, since its Oid is read to fill the persisted key.
        SetPropertyValue("FK_Anwender", ref _FK_Anwender, value.Oid);
      }
    }
    /// <summary>
    /// Sowohl beim Erstellen neuer als auch beim Laden vorhandener Objekte kann aus dem FK_Anwender das Anwender-Objekt generiert werden.
    /// </summary>
    [Persistent("FK_Anwender")]
    public int FK_Anwender {
      get {
        return _FK_Anwender;
      }
      private set {
        // Only applies while no user object is set and the key is positive, so a key loaded by XPO
        // is resolved once and later writes are ignored.
        if (Anwender == null && value >= 1) {
          SetPropertyValue("FK_Anwender", ref _FK_Anwender, value);
          // The user is fetched from the global session, not from this object's own session.
          _Anwender = Factory.XPO.GetEOByKey<Anwender>(Factory.XPO.GlobalSession, value);
        }
      }
    }
    [Size(4)]
    public string Kontierung {
      get {
        return GetValue<string, Kontierung>();
      }
      set {
        // Kontierung can only be written while loading or while new, so a saved code stays fixed.
        if (IsLoading || IsNew)
          SetValue<Kontierung>(value);
      }
    }
    [Size(50)]
    public string Bezeichnung {
      get {
        return GetValue<string, Bezeichnung>();
      }
      set {
        // Null becomes an empty string and whitespace is trimmed, e.g. "  Miete  " becomes
        // "Miete"; non-empty text then goes through helper.String.SubstringTo with 50, matching
        // Size(50).
        var val = helper.String.IfNull(value).Trim();
        if (val == "") {
          SetValue<Bezeichnung>("");
          return;
        }
        SetValue<Bezeichnung>(helper.String.SubstringTo(val, 50));
      }
    }
    class ValidationStringIsNotMemberKonto : xpo.validation.ValidationBase {
      public ValidationStringIsNotMemberKonto() {
        ErrorText = "Die Eingabe ist im Kontenrahmen bereits enthalten";
      }
      public override bool Validate(string value) {
        EAKonto eakonto = ParentPO.Parent as EAKonto;
        // An entry without an owner object or without a user fails validation.
        if (eakonto == null || eakonto.Anwender == null) return false;
        foreach (EAKonto exKonto in FinanzMinister.Finanz.GetKontenRahmen(eakonto.Anwender)) {
          // The Equals check skips the entry being validated, so keeping its own code still
          // passes.
          if (exKonto.Kontierung == value && !(ParentPO.Parent.Equals(exKonto))) {
            return false;
          }
        }
        return true;
      }
      public override Type ValueType {
        get { return typeof(string); }
      }
    }
    public override bool IsDeletable {
      get {
        return !this.IsInUse;
      }
    }
    /// <summary>
    /// Prüft ob es in der DB Datensätze zum selben Anwender und derselben Kontierung gibt - Parent muss Anwender sein!
    /// </summary>
    public bool IsInUse {
      get {
        // Unsaved, loading or user-less entries count as unused, so no query runs during load.
        if (IsLoading || Oid < 1 || this.FK_Anwender < 1)
          return false;
        XPCollection<EAEinnahme> einna = new XPCollection<EAEinnahme>(GroupOperator.Combine(GroupOperatorType.And,
          new BinaryOperator("Anwender", this.FK_Anwender, BinaryOperatorType.Equal), new BinaryOperator("Kontierung", this.Kontierung, BinaryOperatorType.Equal)));
        // Only existence matters, so each query is capped at one returned object.
        einna.TopReturnedObjects = 1;
        if (einna.Count > 0)
          return true;
        // Expenses are only queried when no income record matched.
        XPCollection<EAAusgabe> ausgabe = new XPCollection<EAAusgabe>(GroupOperator.Combine(GroupOperatorType.And,
          new BinaryOperator("Anwender", this.FK_Anwender, BinaryOperatorType.Equal), new BinaryOperator("Kontierung", this.Kontierung, BinaryOperatorType.Equal)));
        ausgabe.TopReturnedObjects = 1;
        if (ausgabe.Count > 0)
          return true;
        return false;
      }
    }

    public override string ToString() {
      // Shows the entry as "Kontierung - Bezeichnung".
      return string.Format("{0:0000} - {1}", Kontierung, Bezeichnung);
    }
  }
}

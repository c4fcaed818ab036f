/*
 * Builds a fixed-size setup dialog in code, with a labelled editor per field arranged by LayoutXO
 * and a red info label and OK and Cancel buttons below. Each edit or list selection re-evaluates
 * IsValid, and OK is enabled only while it holds. On OK the field texts become new Person, Praxis
 * and address objects, and the form itself goes as IStartUpArg to
 * PrimeMinister.CreateAdminMandant. The dialog closes with OK only if no PrimeMinisterException is
 * thrown. The editors live in _Editors by control name, and pValue, IsValid and the IStartUpArg
 * properties reach them there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using cyrivo.app.core;
using cyrivo.winform;
using cyrivo.xpo;
using DevExpress.XtraEditors;

namespace cyrivo.app
{
    /// <summary>
    /// Die Ersteinrichtung: fragt die Daten ab, mit denen PrimeMinister.CreateAdminMandant die erste Praxis und ihren
    /// Administrator anlegt. OK ist erst mit allen Pflichtfeldern frei; ein Fehler steht rot unter den Feldern.
    /// </summary>
    public class FirstSetupForm : XtraForm, IStartUpArg
    {
        /// <summary>
        /// Keyed by control name: pAdd throws on a repeated name, and pValue throws for a name
        /// never added.
        /// </summary>
        private Dictionary<string, Control> _Editors = new Dictionary<string, Control>();
        private PanelControl _Fields;
        private LabelControl _Info;
        private SimpleButton _OK;
        private SimpleButton _Cancel;

        public FirstSetupForm()
        {
            Text = "Ersteinrichtung";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 460);

            _Info = new LabelControl { Name = "_Info", Location = new Point(10, 395), AutoSizeMode = LabelAutoSizeMode.None, Size = new Size(400, 20), ForeColor = Color.Red };
            _OK = new SimpleButton { Name = "_OK", Text = "&OK", Location = new Point(190, 420), Size = new Size(100, 30), Enabled = false };
            _Cancel = new SimpleButton { Name = "_Cancel", Text = "&Abbrechen", Location = new Point(300, 420), Size = new Size(100, 30), DialogResult = DialogResult.Cancel };
            _OK.Click += pOK_Click;
            Controls.AddRange(new Control[] { _Info, _OK, _Cancel });
            AcceptButton = _OK;
            CancelButton = _Cancel;

            // Docked to the top with height 390, so it ends just above the info label at y=395 and
            // the buttons at y=420.
            _Fields = new PanelControl { Name = "_Fields", Dock = DockStyle.Top, Height = 390, BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder };
            Controls.Add(_Fields);
            pAddText("UserName", "Benutzername");
            pAddText("PassWord", "Passwort").Properties.PasswordChar = '*';
            pAddList("Profession", "Beruf", ProfessionList.Professions.ConvertAll(p => p.Name).ToArray());
            pAddText("TitelVorDemNamen", "Titel");
            pAddText("Vorname", "Vorname");
            pAddText("Nachname", "Nachname");
            pAddList("Geschlecht", "Geschlecht", new[] { "weiblich", "männlich" });
            pAddText("OrganisationName", "Praxis");
            pAddText("OrganisationSitz", "Sitz");
            pAddText("Strasse", "Straße");
            pAddText("ISOA3", "Land").EditValue = "AUT";
            pAddText("PLZ", "PLZ");
            pAddText("PostOrtName", "Ort");
            new LayoutXO { LabelAreaWidth = 100 }.ArrangeEditors(_Editors.Values);
        }

        private TextEdit pAddText(string name, string caption)
        {
            TextEdit edit = new TextEdit { Name = name };
            // Every text change re-evaluates IsValid over all fields, so OK follows the form's
            // state live.
            edit.TextChanged += (s, e) => _OK.Enabled = IsValid;
            pAdd(edit, caption);
            return edit;
        }

        private void pAddList(string name, string caption, string[] items)
        {
            // DropDownList allows only picking an item, so Text is either empty or one of the
            // given items.
            ComboBox list = new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList };
            list.Items.AddRange(items);
            list.SelectedIndexChanged += (s, e) => _OK.Enabled = IsValid;
            pAdd(list, caption);
        }

        private void pAdd(Control editor, string caption)
        {
            _Fields.Controls.Add(new Label { Name = "label" + editor.Name, Text = caption, TextAlign = ContentAlignment.MiddleRight, Width = 95 });
            _Fields.Controls.Add(editor);
            _Editors.Add(editor.Name, editor);
        }

        private string pValue(string name)
        {
            // Trimmed, so a field holding only spaces counts as empty in IsValid.
            return _Editors[name].Text.Trim();
        }

        private void pOK_Click(object sender, EventArgs e)
        {
            // Built first so that Person, Praxis and PraxisAdresse are set when the form is handed
            // over as IStartUpArg.
            pCreateStartUpObjects();
            try
            {
                PrimeMinister.CreateAdminMandant(this);
            }
            catch (PrimeMinisterException ex)
            {
                // The message shows in the red label and the dialog stays open; the next OK builds
                // new objects again.
                _Info.Text = ex.Message;
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void pCreateStartUpObjects()
        {
            Person person = cyrivo.xpo.Factory.XPO.NewEO<Person>();
            person.TitelVorDemNamen = pValue("TitelVorDemNamen");
            person.Vorname = pValue("Vorname");
            person.Nachname = pValue("Nachname");
            // Anything but "männlich" becomes Sex.Weiblich, stored as the enum's integer.
            person.Geschlecht = (int)(pValue("Geschlecht") == "männlich" ? Sex.Maennlich : Sex.Weiblich);
            Person = person;

            Praxis praxis = cyrivo.xpo.Factory.XPO.NewEO<Praxis>();
            praxis.OrganisationName = pValue("OrganisationName");
            praxis.OrganisationSitz = pValue("OrganisationSitz");
            Praxis = praxis;

            Adresse adresse = cyrivo.xpo.Factory.XPO.NewEO<Adresse>();
            adresse.Strasse = pValue("Strasse");
            Post post = cyrivo.xpo.Factory.XPO.NewEO<Post>();
            post.ISOA3 = pValue("ISOA3");
            post.PLZ = pValue("PLZ");
            post.PostOrtName = pValue("PostOrtName");
            // The address carries the Post with country, postcode and place; only the address is
            // exposed as PraxisAdresse.
            adresse.Post = post;
            PraxisAdresse = adresse;
        }

        #region IStartUpArg

        /// <summary>
        /// Alle Felder außer Passwort und Titel sind Pflicht; der Benutzername braucht wie bei der Anmeldung
        /// mindestens zwei Zeichen.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // PassWord and TitelVorDemNamen may stay blank; every other editor, both lists
                // included, needs non-blank text.
                foreach (string name in _Editors.Keys)
                    if (name != "PassWord" && name != "TitelVorDemNamen" && pValue(name) == "")
                        return false;
                // The trimmed user name needs two or more characters: "a" fails, "ab" passes.
                return pValue("UserName").Length > 1;
            }
        }

        public string UserName { get { return pValue("UserName"); } }

        /// <summary>
        /// Not trimmed, unlike the other values, so leading and trailing spaces stay part of the
        /// password.
        /// </summary>
        public string PassWord { get { return _Editors["PassWord"].Text; } }

        public string Profession { get { return pValue("Profession"); } }

        /// <summary>
        /// Null until OK is clicked; pCreateStartUpObjects sets it from the fields.
        /// </summary>
        public CYRIVOObject Person { get; private set; }

        public CYRIVOObject Praxis { get; private set; }

        public CYRIVOObject PraxisAdresse { get; private set; }

        #endregion
    }
}

/*
 * Runs a DevExpress wizard form that sets up a user's access to an online calendar. The steps are:
 * a login name and password, then either a new calendar's name and encryption password (admins) or
 * a join step (everyone else), data-protection consent, a choice about migrating appointments, a
 * summary, and a print-and-confirm step. pWizard_SelectedPageChanging picks each Next/Back target
 * from the role flags of the MainUserBase passed in, and calls that page's pInitialize method
 * before the page shows. Those methods attach their handlers only once, using a control's Tag as
 * the marker. Validation handlers update each page's AllowNext and error label as the user types.
 * The execute page makes a six-character code that is printed with the credentials, and typing it
 * back enables the button that creates the user and then creates or joins the calendar.
 */
using drametro.helper;
using drametro.helper.list;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;
using DevExpress.XtraWizard;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using String = drametro.helper.String;

namespace drametro.scheduler.desktop {
    /// <summary>
    /// Holds all wizard state in fields, so one instance serves one run of the wizard, and values
    /// typed on early pages are read again on the summary, print and execute steps.
    /// </summary>
    internal class FRMWizardInitializeCalendar : XtraForm {
        /// <summary>
        /// The name minimum applies to both the user name and the calendar name. The calendar
        /// password needs 12 characters, against 8 for the user password.
        /// </summary>
        private const int MIN_NAME_LENGTH = 2;
        private const int MIN_USERPWD_LENGTH = 8;
        private const int MIN_CALENDARPWD_LENGTH = 12;

        /// <summary>
        /// Its IsMainAdmin, IsMainSecretary and IsMainTherapist flags decide which pages are
        /// visited, which fields show and which calendar role is requested.
        /// </summary>
        private readonly MainUserBase _MainUser;
        /// <summary>
        /// True while the user password is shown in plain text. The confirmation box is hidden and
        /// its check is skipped while this is set.
        /// </summary>
        private bool _ShowUserPwd;
        private bool _ShowCalendarPwd;
        /// <summary>
        /// Code made once per form in pInitializePage8Execute, printed on the credentials sheet and
        /// compared with _TextPrintCode to enable _BtnExecute.
        /// </summary>
        private string _PrintCode;
        /// <summary>
        /// Set by the print system's StartPrint event and never reset. After one real print, later
        /// previews no longer show the warning.
        /// </summary>
        private bool _PrintStarted;
        /// <summary>
        /// Filled by pBtnExecute for users who join a calendar, then shown and copied on the
        /// completion page.
        /// </summary>
        private string _CalendarEntryCode;

        private IContainer components;
        private WizardControl _WizardNewCalendar;
        private WelcomeWizardPage _PageWelcome;
        private CompletionWizardPage _PageComplete;
        private WizardPage _PageNewUser;
        private WizardPage _PageNewCalendar;
        private WizardPage _PageJoinCalendar;
        private WizardPage _PageMigrateData;
        private WizardPage _PageDSGVO;
        private WizardPage _PageSummary;
        private WizardPage _PageExecute;
        private LabelControl _LabelIntroduction;
        private GroupControl groupControl2;
        private GroupControl groupControl3;
        private GroupControl groupControlFONContainer;
        private GroupControl groupControl5;
        private GroupControl groupControl6;
        private GroupControl groupControl7;
        private GroupControl _GroupControlPageExecute;
        private TextEdit _TextUserPwd;
        private TextEdit _TextUserName;
        private LabelControl lblBenutzerPwd;
        private LabelControl lblBenutzername;
        private SimpleButton _BtnShowUserPwd;
        private HyperlinkLabelControl _HyperlinkHelpDesk;
        private LabelControl _LabelWWWalter;
        private LabelControl _LabelHelpDesk;
        private LabelControl _LabelHintPWManager;
        private LabelControl _LabelCalendarJoinInfo;
        private LabelControl _LabelAppmtCountCaption;
        private LabelControl labelControl7;
        private LabelControl _LabelGratulation;
        private PanelControl _PanelLeftSideMigrationData;
        private LabelControl _LabelHintUserName;
        private LabelControl _LabelHintCalendarName;
        private TextEdit _TextCalendarPwd;
        private TextEdit _TextCalendarName;
        private LabelControl lblCalendarPwd;
        private LabelControl labelControl10;
        private LabelControl _LabelDescriptionNewUser;
        private PanelControl _PanelLeftSideDSGVO;
        private PanelControl _PanelLeftSideSummary;
        private PanelControl _PanelLeftSideExecute;
        private CheckEdit _CheckDSGVO;
        private SvgImageBox _GALVEFENBanner;
        private SimpleButton _BtnCopyJoiningCode;
        private LabelControl _LabelJoiningCode;
        private SimpleButton _BtnPushExecute;
        private LabelControl labelControl6;
        private LabelControl labelControl8;
        private LabelControl labelControl3;
        private LabelControl labelControl5;
        private LabelControl _LabelDSGVOandAppmt;
        private LabelControl _LabelExecuteUserName;
        private LabelControl _LabelExecuteCalendarCrypt;
        private LabelControl _LabelExecuteCalendarName;
        private LabelControl _LabelExecuteUserPwd;
        private SimpleButton _BtnCopyCredentials;
        private LabelControl _LabelDescriptionNewCalendar;
        private LabelControl _LabelDescriptionJoinCalendar;
        private LabelControl _LabelDescriptionDSGVO;
        private LabelControl _LabelDescriptionMigrate;
        private PanelControl _PanelLeftSideNewUser;
        private PanelControl _PanelLeftSideNewCalendar;
        private PanelControl _PanelLeftSideJoinCalendar;
        private LabelControl _LabelDescriptionSummary;
        private PanelControl panelControl1;
        private PanelControl panelControl2;
        private LabelControl _LabelDescriptionWelcome;
        private TextEdit _TextUserPwd2;
        private LabelControl lblBenutzerPwd2;
        private LabelControl _LabelErrorInfoNewUser;
        private LabelControl _LabelErrorInfoNewCalendar;
        private LabelControl _LabelErrorInfoMigrate;
        private SimpleButton _BtnShowCalendarPwd;
        private TextEdit _TextCalendarPwd2;
        private LabelControl lblCalendarPwd2;
        private LabelControl _LabelHintCalendarPwd;
        private RadioGroup _CheckMigrateAppmts;
        private LabelControl _LabelErrorInfoDSGVO;
        private SimpleButton _BtnExecute;
        private CheckEdit _CheckZeroKnowledge;
        private TextEdit _TextPrintCode;
        private LabelControl labelControl4;
        private LabelControl labelControl9;
        private SimpleButton _BtnPrintCrededials;
        private LabelControl _LabelDescriptionExecute;
        private LabelControl _LabelGratulationAdmin;

        /// <summary>
        /// InitializeComponent must run first because every later step uses the designer's
        /// controls.
        /// </summary>
        internal FRMWizardInitializeCalendar(MainUserBase mainUser) {
            InitializeComponent();
            // Places the banner so its right edge sits one banner height in from the form's width.
            // With the designer's 332 x 35 banner, Left = Width - 367.
            _GALVEFENBanner.Left = Width - _GALVEFENBanner.Width - _GALVEFENBanner.Height;
            _MainUser = mainUser;
            pInitializePage1Welcome();
            // Keeps the resource text with its "NICHT " wording in Tag, so pInitializePage7Summary
            // can rebuild the label from it on every visit.
            _LabelDSGVOandAppmt.Tag = _LabelDSGVOandAppmt.Text;
        }

        /// <summary>
        /// Overrides the wizard's default target, which is the neighbour in the Pages list,
        /// according to the page being left, the direction and the user's role. Each forward
        /// override also calls that page's initializer. Where no branch sets e.Page, the default
        /// neighbour is used; for example, Back from _PageNewUser returns to _PageWelcome.
        /// </summary>
        private void pWizard_SelectedPageChanging(object sender, WizardPageChangingEventArgs e) {
            if(e.PrevPage == _PageWelcome) {
                // Leaving the welcome page can only be a forward move, because its Back button is
                // hidden.
                pInitializePage2NewUser();
            } else if(e.PrevPage == _PageNewUser) {
                if(e.Direction == Direction.Forward) {
                    // Asks the maintenance server whether the name is free only when moving
                    // forward. Setting Cancel keeps the user on the page with the error label
                    // visible.
                    if(!pUserNameIsUnique()) {
                        e.Cancel = true;
                        return;
                    }
                    e.Page = pSelectCalendarPage();
                }
            } else if(e.PrevPage == _PageNewCalendar) {
                // Only admins reach _PageNewCalendar, so this sends them on to data protection.
                // Back uses the default neighbour, _PageNewUser.
                if(e.Direction == Direction.Forward && _MainUser.IsMainAdmin) {
                    e.Page = _PageDSGVO;
                    pInitializePage5DSGVO();
                }
            } else if(e.PrevPage == _PageJoinCalendar) {
                if(e.Direction == Direction.Forward) {
                    // A secretary skips both the data-protection and the migration page; a
                    // therapist accepts the data protection first, as the welcome page lists.
                    if(_MainUser.IsMainSecretary) {
                        e.Page = _PageSummary;
                        pInitializePage7Summary();
                    } else if(_MainUser.IsMainTherapist) {
                        e.Page = _PageDSGVO;
                        pInitializePage5DSGVO();
                    } else if(_MainUser.GetAppointmentCountToMigrate() > 0) {
                        e.Page = _PageMigrateData;
                        pInitializePage6Migration();
                    } else {
                        e.Page = _PageSummary;
                        pInitializePage7Summary();
                    }
                }
                // Without this, the default previous page would be _PageNewCalendar, which a
                // joining user never saw.
                if(e.Direction == Direction.Backward) {
                    e.Page = _PageNewUser;
                }
            } else if(e.PrevPage == _PageDSGVO) {
                if(e.Direction == Direction.Forward) {
                    if(_MainUser.GetAppointmentCountToMigrate() > 0) {
                        e.Page = _PageMigrateData;
                        pInitializePage6Migration();
                    } else {
                        e.Page = _PageSummary;
                        pInitializePage7Summary();
                    }
                }
                // Returns to whichever calendar page the role came through. With neither flag set,
                // the default neighbour applies.
                if(e.Direction == Direction.Backward) {
                    if(_MainUser.IsMainAdmin) {
                        e.Page = _PageNewCalendar;
                    } else if(_MainUser.IsMainTherapist) {
                        e.Page = _PageJoinCalendar;
                    }
                }
            } else if(e.PrevPage == _PageMigrateData) {
                if(e.Direction == Direction.Forward) {
                    e.Page = _PageSummary;
                    pInitializePage7Summary();
                }
                if(e.Direction == Direction.Backward && _MainUser.IsMainTherapist) {
                    if(_MainUser.IsMainAdmin) {
                        e.Page = _PageNewCalendar;
                    } else if(_MainUser.IsMainTherapist) {
                        e.Page = _PageJoinCalendar;
                    }
                }
            } else if(e.PrevPage == _PageSummary) {
                // The Next button is hidden on the summary page (see
                // pWizardCustomizeCommandButtons), so the forward move comes from _BtnPushExecute.
                if(e.Direction == Direction.Forward) {
                    e.Page = _PageExecute;
                    pInitializePage8Execute();
                }
                if(e.Direction == Direction.Backward) {
                    if(_MainUser.IsMainSecretary) {
                        e.Page = _PageJoinCalendar;
                    } else if(_MainUser.GetAppointmentCountToMigrate() > 0) {
                        e.Page = _PageMigrateData;
                    } else {
                        if(_MainUser.IsMainAdmin) {
                            e.Page = _PageNewCalendar;
                        } else if(_MainUser.IsMainTherapist) {
                            e.Page = _PageJoinCalendar;
                        }
                    }
                }
            } else if(e.PrevPage == _PageExecute) {
                // Runs whenever the execute page is left in either direction, and builds the
                // completion page from the outcome stored by pBtnExecute.
                pInitializePage9Complete();
            }
        }

        /// <summary>
        /// Admins create a calendar and everyone else joins one. The matching initializer runs
        /// before the page is returned so it shows up ready.
        /// </summary>
        private BaseWizardPage pSelectCalendarPage() {
            BaseWizardPage selectCalendar;
            if(_MainUser.IsMainAdmin) {
                selectCalendar = _PageNewCalendar;
                pInitializePage3NewCalendar();
            } else {
                selectCalendar = _PageJoinCalendar;
                pInitializePage4JoinCalendar();
            }
            return selectCalendar;
        }

        /// <summary>
        /// Back is hidden on the first and last pages. Next is hidden on the summary, execute and
        /// completion pages, which the user leaves through their own buttons.
        /// </summary>
        private void pWizardCustomizeCommandButtons(object sender, CustomizeCommandButtonsEventArgs e) {
            if(e.Page == _PageWelcome) {
                e.PrevButton.Visible = false;
            } else if(e.Page == _PageComplete) {
                e.PrevButton.Visible = false;
            } else {
                e.PrevButton.Visible = true;
            }
            if(e.Page == _PageSummary) {
                e.NextButton.Visible = false;
            } else if(e.Page == _PageExecute) {
                e.NextButton.Visible = false;
            } else if(e.Page == _PageComplete) {
                e.NextButton.Visible = false;
            } else {
                e.NextButton.Visible = true;
            }
        }

        /// <summary>
        /// Puts the cursor in the first input of the two pages that start with a text field.
        /// </summary>
        private void pWizardSelectedPageChanged(object sender, WizardPageChangedEventArgs e) {
            if(e.Page == _PageNewUser) {
                _TextUserName.Focus();
            } else if(e.Page == _PageNewCalendar) {
                _TextCalendarName.Focus();
            }
        }

        private void pWizardCancelClick(object sender, CancelEventArgs e) {
        }

        /// <summary>
        /// Called once from the constructor, so the help link and the appended greeting and step
        /// list are not doubled. A secretary sees two steps, an admin or therapist four, and a user
        /// with no role flag only step 1.
        /// </summary>
        private void pInitializePage1Welcome() {
            _HyperlinkHelpDesk.Click += (s, e) => {
                System.Diagnostics.Process.Start("https://helpdesk.example/help/doku.php?id=kb:calendar:start");
            };
            JoinList<string> featureList = new JoinList<string>();
            featureList.Add("  <b><color=#2C51A0>1. Benutzername</color></b> und Passwort festlegen");
            if(_MainUser.IsMainSecretary) {
                featureList.Add("  <b><color=#2C51A0>2. Bestätigungscode</color></b> für die Teilnahme anfordern");
            } else if(_MainUser.IsMainAdmin) {
                featureList.Add("  <b><color=#2C51A0>2. Kalendername</color></b> und Passwort festlegen");
                featureList.Add("  <b><color=#2C51A0>3. Datenschutz</color></b> und Auftragsverarbeitungsvertrag");
                featureList.Add("  <b><color=#2C51A0>4.</color></b> Vorhandene <b><color=#2C51A0>Termine übernehmen</color></b>");
            } else if(_MainUser.IsMainTherapist) {
                featureList.Add("  <b><color=#2C51A0>2. Datenschutz</color></b> und Auftragsverarbeitungsvertrag");
                featureList.Add("  <b><color=#2C51A0>3. Bestätigungscode</color></b> für die Teilnahme anfordern");
                featureList.Add("  <b><color=#2C51A0>4.</color></b> Vorhandene <b><color=#2C51A0>Termine übernehmen</color></b>");
            }
            _PageWelcome.Text += " " + _MainUser.MainTherapistFirstName + "!";
            _LabelIntroduction.Text = _LabelIntroduction.Text + Environment.NewLine + Environment.NewLine + featureList.Join(Environment.NewLine);
        }

        private void pInitializePage2NewUser() {
            // A non-null Tag means the handlers below are already attached. Returning here keeps
            // them from stacking when the user comes back to this page.
            if(_BtnShowUserPwd.Tag != null) {
                return;
            }
            _BtnShowUserPwd.Tag = string.Empty;
            _BtnShowUserPwd.Click += (s, e) => {
                _ShowUserPwd = !_ShowUserPwd;
                if(_ShowUserPwd) {
                    // A PasswordChar of 0 shows the text in plain form. Hiding it again masks both
                    // password boxes.
                    _TextUserPwd.Properties.PasswordChar = (char)0;
                } else {
                    _TextUserPwd.Properties.PasswordChar = _TextUserPwd2.Properties.PasswordChar = '•';
                }
                lblBenutzerPwd2.Visible = _TextUserPwd2.Visible = !_ShowUserPwd;
                _TextUserPwd.Focus();
                pValidateUserNameAndPwd();
            };
            _TextUserName.EditValueChanged += (s, e) => pValidateUserNameAndPwd();
            _TextUserPwd.EditValueChanged += (s, e) => pValidateUserNameAndPwd();
            _TextUserPwd2.EditValueChanged += (s, e) => pValidateUserNameAndPwd();

            // The prefill runs after the EditValueChanged handlers are attached, so setting the
            // values can trigger validation. An existing account fills both password boxes, which
            // lets the confirmation match.
            if(!_MainUser.DRAMETROUserExists) {
                _TextUserName.EditValue = _MainUser.MainTherapistUserName;
            } else {
                _TextUserName.EditValue = _MainUser.DRAMETROUserName;
                _TextUserPwd2.EditValue = _TextUserPwd.EditValue = _MainUser.DRAMETROUserPassword;
            }
            _LabelHintPWManager.HyperlinkClick += (s, e) => System.Diagnostics.Process.Start(e.Link);
        }

        /// <summary>
        /// Collects all rule failures into one list. Next is allowed only when the list is empty,
        /// and the error label then hides.
        /// </summary>
        private void pValidateUserNameAndPwd() {
            JoinList<string> userErrors = pValidateNameAndPwd(
                String.IfNull(_TextUserName.EditValue, false),
                String.IfNull(_TextUserPwd.EditValue, false),
                String.IfNull(_TextUserPwd2.EditValue, false),
                _ShowUserPwd,
                MIN_USERPWD_LENGTH);

            _LabelErrorInfoNewUser.Text = userErrors.Join(Environment.NewLine);
            _PageNewUser.AllowNext = userErrors.Count == 0;
            _LabelErrorInfoNewUser.Visible = !_PageNewUser.AllowNext;
        }

        /// <summary>
        /// The name and password rules come from the helper's checks. Here only the confirmation is
        /// added, and it is skipped while the password is shown in plain text. For pwd "abc8xyz!"
        /// and an empty pwd2 the user is asked to confirm; for pwd2 "abc8xyz?" a mismatch is
        /// reported; for two empty strings no confirmation error is added.
        /// </summary>
        private JoinList<string> pValidateNameAndPwd(string name, string pwd, string pwd2, bool showPwd, int minPwdLength) {

            JoinList<string> userErrors = String.CheckValidUserName(name, MIN_NAME_LENGTH);
            userErrors.AddRange(String.CheckValidUserPwd(pwd, minPwdLength));
            if(!showPwd) {
                if(pwd.Length > 0 && pwd2 == string.Empty) {
                    userErrors.Add("Bitte bestätige das Passwort durch abermalige Eingabe.");
                } else if(pwd != pwd2) {
                    userErrors.Add("Passwort und Passwort-Bestätigung stimmen nicht überein.");
                }
            }
            return userErrors;
        }

        /// <summary>
        /// Uses the trimmed or defaulted text from String.IfNull, as validation does. The error
        /// label is overwritten only on failure and hidden on success.
        /// </summary>
        private bool pUserNameIsUnique() {
            string userName = String.IfNull(_TextUserName.EditValue, false);
            bool isUnique = MaintenanceServer.GetMaintenanceServer().IsUserNameUnique(userName);
            if(!isUnique) {
                _LabelErrorInfoNewUser.Text = MaintenanceExecutorBase.NOT_UNIQUE_NAME;
            }
            _LabelErrorInfoNewUser.Visible = !isUnique;
            return isUnique;
        }

        /// <summary>
        /// Same one-time wiring as the user page. The final validation call sets AllowNext and the
        /// error label at once, so an empty form cannot be passed with Next.
        /// </summary>
        private void pInitializePage3NewCalendar() {

            if(_BtnShowCalendarPwd.Tag != null) {
                return;
            }
            _BtnShowCalendarPwd.Tag = string.Empty;
            _BtnShowCalendarPwd.Click += (s, e) => {
                _ShowCalendarPwd = !_ShowCalendarPwd;
                if(_ShowCalendarPwd) {
                    _TextCalendarPwd.Properties.PasswordChar = (char)0;
                } else {
                    _TextCalendarPwd.Properties.PasswordChar = _TextCalendarPwd2.Properties.PasswordChar = '•';
                }
                lblCalendarPwd2.Visible = _TextCalendarPwd2.Visible = !_ShowCalendarPwd;
                _TextCalendarPwd.Focus();
                pValidateCalendarNameAndPwd();
            };
            _TextCalendarName.EditValueChanged += (s, e) => pValidateCalendarNameAndPwd();
            _TextCalendarPwd.EditValueChanged += (s, e) => pValidateCalendarNameAndPwd();
            _TextCalendarPwd2.EditValueChanged += (s, e) => pValidateCalendarNameAndPwd();
            pValidateCalendarNameAndPwd();
        }

        /// <summary>
        /// Reuses pValidateNameAndPwd with the 12-character minimum.
        /// </summary>
        private void pValidateCalendarNameAndPwd() {
            string pwd = String.IfNull(_TextCalendarPwd.EditValue, false);
            JoinList<string> calendarErrors = pValidateNameAndPwd(
                String.IfNull(_TextCalendarName.EditValue, false),
                pwd,
                String.IfNull(_TextCalendarPwd2.EditValue, false),
                _ShowCalendarPwd,
                MIN_CALENDARPWD_LENGTH);

            // Admins may not reuse their login password as the encryption password. The check
            // compares against the user page's current text.
            if(_MainUser.IsMainAdmin && pwd == _TextUserPwd.Text) {
                calendarErrors.Add("Das Passwort für die Kalenderverschlüsselung darf nicht dasselbe sein wie für die Benutzeranmeldung.");
            }

            _LabelErrorInfoNewCalendar.Text = calendarErrors.Join(Environment.NewLine);
            _PageNewCalendar.AllowNext = calendarErrors.Count == 0;
            _LabelErrorInfoNewCalendar.Visible = !_PageNewCalendar.AllowNext;
        }

        /// <summary>
        /// The replacements work on the label's own text, so after the first visit the placeholders
        /// are gone and later calls leave it unchanged.
        /// </summary>
        private void pInitializePage4JoinCalendar() {
            AccessUser currentUser = new AccessUser(1);
            _LabelCalendarJoinInfo.Text = _LabelCalendarJoinInfo.Text
                .Replace("#CALENDAR#", currentUser.CalendarUsers[0].DisplayName)
                .Replace("#ADMIN#", currentUser.DRAMETROUserName);
        }

        /// <summary>
        /// The designer starts the box checked, and pValidateCheckedDSGVO runs only on a change, so
        /// Next stays allowed until the user unticks it.
        /// </summary>
        private void pInitializePage5DSGVO() {
            if(_CheckDSGVO.Tag != null) {
                return;
            }
            _CheckDSGVO.Tag = string.Empty;
            _CheckDSGVO.CheckedChanged += (s, e) => pValidateCheckedDSGVO();
        }

        /// <summary>
        /// Ties Next directly to the checkbox and shows the error text only while it is unchecked.
        /// </summary>
        private void pValidateCheckedDSGVO() {
            _PageDSGVO.AllowNext = _CheckDSGVO.Checked;
            if(!_PageDSGVO.AllowNext) {
                _LabelErrorInfoDSGVO.Text = "Bitte akzeptiere die Datenschutzbestimmungen.";
            }
            _LabelErrorInfoDSGVO.Visible = !_PageDSGVO.AllowNext;
        }

        /// <summary>
        /// The guard also stops the #APPMTCOUNT# replacement from running twice.
        /// </summary>
        private void pInitializePage6Migration() {
            if(_CheckMigrateAppmts.Tag != null) {
                return;
            }
            _CheckMigrateAppmts.Tag = string.Empty;
            _LabelAppmtCountCaption.Text = _LabelAppmtCountCaption.Text.Replace("#APPMTCOUNT#", _MainUser.GetAppointmentCountToMigrate().ToString());
            _CheckMigrateAppmts.SelectedIndexChanged += (s, e) => pValidateCheckedMigration();
            // The designer preselects the item whose value is true. Resetting to -1 changes the
            // index and so runs pValidateCheckedMigration through the handler just attached, which
            // blocks Next until the user picks one.
            _CheckMigrateAppmts.SelectedIndex = -1;
        }

        /// <summary>
        /// Index 0 is "take over", 1 is "do NOT take over", and -1 is no choice yet.
        /// </summary>
        private void pValidateCheckedMigration() {
            _PageMigrateData.AllowNext = _CheckMigrateAppmts.SelectedIndex > -1;
            if(!_PageMigrateData.AllowNext) {
                _LabelErrorInfoMigrate.Text = "Bitte wähle ob die bestehenden Termine übernommen werden sollen.";
            }
            _LabelErrorInfoMigrate.Visible = !_PageMigrateData.AllowNext;
        }

        /// <summary>
        /// Rebuilt on each forward arrival, so edits made after going back show up. The calendar
        /// name and password appear only for admins.
        /// </summary>
        private void pInitializePage7Summary() {
            _LabelExecuteUserName.Text = (string)_TextUserName.EditValue;
            _LabelExecuteUserPwd.Text = (string)_TextUserPwd.EditValue;
            if(_MainUser.IsMainAdmin) {
                _LabelExecuteCalendarName.Text = (string)_TextCalendarName.EditValue;
                _LabelExecuteCalendarCrypt.Text = (string)_TextCalendarPwd.EditValue;
                _LabelExecuteCalendarName.Visible = _LabelExecuteCalendarCrypt.Visible = true;
            } else {
                _LabelExecuteCalendarName.Visible = _LabelExecuteCalendarCrypt.Visible = false;
            }

            if(_MainUser.IsMainSecretary) {
                _LabelDSGVOandAppmt.Visible = false;
            } else {
                _LabelDSGVOandAppmt.Visible = true;
                if(_MainUser.GetAppointmentCountToMigrate() > 0) {
                    // Starts from the text saved in Tag each time. Choosing item 0 removes every
                    // "NICHT " from it, and any other choice shows it unchanged, so switching the
                    // answer and returning gives the right text.
                    if(_CheckMigrateAppmts.SelectedIndex == 0) {
                        _LabelDSGVOandAppmt.Text = _LabelDSGVOandAppmt.Tag.ToString().Replace("NICHT ", string.Empty);
                    } else {
                        _LabelDSGVOandAppmt.Text = _LabelDSGVOandAppmt.Tag.ToString();
                    }
                } else {
                    _LabelDSGVOandAppmt.Visible = false;
                }
            }
        }

        /// <summary>
        /// Puts plain text and RTF into one DataObject so the pasting program chooses the format.
        /// Any clipboard error is caught and no message is shown.
        /// </summary>
        private void pClipCredentials(object sender, EventArgs e) {
            try {
                DataObject clipData = new DataObject();
                clipData.SetText(pFormatCredentials(false, false), TextDataFormat.UnicodeText);
                clipData.SetText(pFormatCredentials(true, true), TextDataFormat.Rtf);
                Clipboard.Clear();
                Clipboard.SetDataObject(clipData);
            } catch {
            }
        }

        /// <summary>
        /// Builds the credentials in one of three forms. Plain text is for the clipboard. RTF with
        /// clipBoard set adds the document header and closing brace. RTF without it gives a
        /// fragment for the #CalCredentials# slot of the print template.
        /// </summary>
        private string pFormatCredentials(bool rtfFormat = false, bool clipBoard = false) {
            JoinList<string> credentials = new JoinList<string>();
            if(rtfFormat) {
                if(clipBoard) {
                    credentials.Add(@"{\rtf1\ansi\ansicpg1252\deff0\nouicompat\deflang3079\deflangfe3079{\fonttbl{\f0\fswiss\fprq2\fcharset0 Courier New;}}");
                }
                credentials.Add(@"\pard\sa200\sl276\slmult1\f0\fs22\lang7 Der Online Kalender wird mit folgenden Zugangsdaten eingerichtet:\par");
                // Doubled backslashes produce the RTF control words \tab, \b and \par in the
                // interpolated string. A backslash or brace in a value is escaped, so it prints as
                // typed.
                credentials.Add($"Benutzername\\tab\\b {pRtfText(_TextUserName.EditValue)}\\b0\\par");
                credentials.Add($"Benutzerpasswort\\tab\\b {pRtfText(_TextUserPwd.EditValue)}\\b0\\par");
                if(_MainUser.IsMainAdmin) {
                    credentials.Add($"Kalendername\\tab\\b {pRtfText(_TextCalendarName.EditValue)}\\b0\\par");
                    credentials.Add($"Kalenderpasswort\\tab\\b {pRtfText(_TextCalendarPwd.EditValue)}\\b0\\par");
                }
                if(clipBoard) {
                    credentials.Add("}");
                }
            } else {
                // Two tabs after the shorter labels line up the values. With 8-column tab stops,
                // "Benutzername" (12 characters) tabs to 16 and then to 24, and "Benutzerpasswort"
                // (16) tabs once to 24.
                credentials.Add("Der Online Kalender wird mit folgenden Zugangsdaten eingerichtet:");
                credentials.Add("Benutzername\t\t" + _TextUserName.EditValue);
                credentials.Add("Benutzerpasswort\t" + _TextUserPwd.EditValue);
                if(_MainUser.IsMainAdmin) {
                    credentials.Add("Kalendername\t\t" + _TextCalendarName.EditValue);
                    credentials.Add("Kalenderpasswort\t" + _TextCalendarPwd.EditValue);
                }
            }
            return credentials.Join(Environment.NewLine);
        }

        /// <summary>
        /// The backslash is escaped first, so the backslashes added before braces are not doubled
        /// again. "a{b" becomes "a\{b" and "x\y" becomes "x\\y". A null value gives an empty string
        /// through Convert.ToString.
        /// </summary>
        private static string pRtfText(object value) {
            return Convert.ToString(value).Replace(@"\", @"\\").Replace("{", @"\{").Replace("}", @"\}");
        }

        /// <summary>
        /// Moves straight to the execute page, since Next is hidden on the summary.
        /// </summary>
        private void pBtnPushExecute(object sender, EventArgs e) {
            _WizardNewCalendar.SelectedPage = _PageExecute;
        }

        /// <summary>
        /// The guard keeps the first print code for the rest of the form's life, so returning to
        /// this page after printing does not invalidate the sheet.
        /// </summary>
        private void pInitializePage8Execute() {
            if(_TextPrintCode.Tag != null) {
                return;
            }

            _TextPrintCode.Tag = string.Empty;
            // Uses the first six characters of a new GUID, lowercased, with '0' replaced by 'k'
            // and '1' by 'm'. A GUID starting "3F0A19" gives "3fkam9", so the typed code never
            // contains 0 or 1.
            _PrintCode = String.Left(Guid.NewGuid().ToString(), 6).ToLower().Replace('0', 'k').Replace('1', 'm');
            _TextPrintCode.EditValueChanged += ((s, e) => pValidatePage8Execute());
            if(_MainUser.IsMainAdmin) {
                _CheckZeroKnowledge.EditValueChanged += ((s, e) => pValidatePage8Execute());
            }
            if(_MainUser.IsMainAdmin) {
                _PageExecute.Text = "          Zero Knowledge Verschlüsselung";
                _CheckZeroKnowledge.Visible = true;
            } else {
                _PageExecute.Text = "          Durchführung";
                _CheckZeroKnowledge.Visible = false;
                _LabelDescriptionExecute.Text = "<color=#2C51A0>Die Zugangsdaten müssen <b>ausgedruckt</b> werden.\r\n<b>Bewahre diesen Ausdruck sicher auf</b>.</color>";
            }
            // Clears the designer's " " value. With the handler now attached, this also runs
            // pValidatePage8Execute and keeps the button disabled.
            _TextPrintCode.EditValue = null;
        }

        /// <summary>
        /// Loads the filled RTF template into a RichTextBox that is never shown, and presents it in
        /// a DevExpress print preview with file, edit, direct-print and signing commands hidden.
        /// Any exception, including a missing template, is reported in a message box instead of
        /// escaping.
        /// </summary>
        private void pPrintCrededials(object sender, EventArgs e) {
            try {
                RichTextBox printBox = new RichTextBox() {
                    Rtf = pGetRTFPrintText()
                };
                using(PrintingSystem ps = new PrintingSystem()) {
                    ps.SetCommandVisibility(PrintingSystemCommand.DocumentMap, CommandVisibility.None);
                    ps.SetCommandVisibility(PrintingSystemCommand.NewDoc, CommandVisibility.None);
                    ps.SetCommandVisibility(PrintingSystemCommand.Open, CommandVisibility.None);
                    ps.SetCommandVisibility(PrintingSystemCommand.OpenFile, CommandVisibility.None);
                    ps.SetCommandVisibility(PrintingSystemCommand.PageSetup, CommandVisibility.None);
                    ps.SetCommandVisibility(PrintingSystemCommand.Watermark, CommandVisibility.None);
                    ps.SetCommandVisibility(PrintingSystemCommand.File, CommandVisibility.None);
                    ps.SetCommandVisibility(PrintingSystemCommand.Edit, CommandVisibility.None);
                    ps.SetCommandVisibility(PrintingSystemCommand.Zoom, CommandVisibility.None);
                    ps.SetCommandVisibility(PrintingSystemCommand.Parameters, CommandVisibility.None);
                    ps.SetCommandVisibility(PrintingSystemCommand.Find, CommandVisibility.None);
                    ps.SetCommandVisibility(PrintingSystemCommand.FillForms, CommandVisibility.None);
                    ps.SetCommandVisibility(PrintingSystemCommand.SignDocument, CommandVisibility.None);
                    ps.SetCommandVisibility(PrintingSystemCommand.SignatureSign, CommandVisibility.None);
                    ps.SetCommandVisibility(PrintingSystemCommand.SignatureVerify, CommandVisibility.None);
                    ps.SetCommandVisibility(PrintingSystemCommand.PrintDirect, CommandVisibility.None);

                    ps.StartPrint += (s, ee) => _PrintStarted = true;

                    using(RichTextBoxLink l = new RichTextBoxLink(ps)) {
                        l.RichTextBox = printBox;
                        l.ShowPreviewDialog();
                    }
                    // Checked after the preview closes. Closing without printing triggers the
                    // warning, unless a print already happened earlier in this form.
                    if(!_PrintStarted) {
                        XtraMessageBox.Show(
                            "Wir empfehlen dringend, den Ausdruck tatsächlich durchzuführen." + Environment.NewLine +
                            "Nur dieses Stück Papier verhindert im Notfall den Totalverlust deiner Termin Daten!" + Environment.NewLine + Environment.NewLine +
                            "Sollte auf diesem Computer kein Drucker zur Verfügung stehen, wähle bitte einen Pdf-Drucker." + Environment.NewLine +
                            "Drucke dieses Pdf alsbald aus und vernichte es anschließend - Alternativ kannst du dieses Pdf auf einem verschlüsselten Medium aufbewahren.",
                            "DRINGEND",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            } catch(Exception ex) {
                XtraMessageBox.Show(ex.Message, "Fehler beim Drucken der Zugangsdaten", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Reads the embedded template and fills its placeholders. Secretaries get "Sekretär" in
        /// place of a member id. The credentials are inserted as an RTF fragment without their own
        /// header (clipBoard false). The print code goes into the same sheet that the user must
        /// copy the code from.
        /// </summary>
        private string pGetRTFPrintText() {
            using(Stream sourceString = Assembly.GetExecutingAssembly().
                GetManifestResourceStream(
                    "drametro.scheduler.desktop.Gui.Wizard.SchedulerPrintCode.rtf")) {
                using(StreamReader reader = new StreamReader(sourceString, Encoding.UTF7)) {
                    string rtfText = reader.ReadToEnd();
                    return rtfText
                        .Replace("#DateTime#", DateTime.Now.ToString())
                        .Replace("#VN#", _MainUser.MainTherapistFirstName)
                        .Replace("#NN#", _MainUser.MainTherapistLastName)
                        .Replace("#ThvID#", !_MainUser.IsMainSecretary ? _MainUser.ThvMemberId.ToString() : "Sekretär")
                        .Replace("#CalCredentials#", pFormatCredentials(true))
                        .Replace("#PrintCode#", _PrintCode);
                }
            }
        }

        /// <summary>
        /// string.Equals(object) needs a string with exactly the same characters, so case matters,
        /// and a null or non-string EditValue never matches. Admins must also tick the
        /// zero-knowledge box. The disabled button turns gray, and the enabled one takes the print
        /// button's color.
        /// </summary>
        private void pValidatePage8Execute() {
            _BtnExecute.Enabled = _PrintCode.Equals(_TextPrintCode.EditValue);
            if(_MainUser.IsMainAdmin) {
                _BtnExecute.Enabled &= _CheckZeroKnowledge.Checked;
            }
            _BtnExecute.Appearance.ForeColor = _BtnExecute.Enabled ? _BtnPrintCrededials.Appearance.ForeColor : Color.Gray;
        }

        /// <summary>
        /// Creates the login first; if that returns false, nothing else runs and the page stays.
        /// The completion page is selected once the user exists and no exception was thrown.
        /// </summary>
        private void pBtnExecute(object sender, EventArgs e) {
            AccessMaintenanceExecutor executor = new AccessMaintenanceExecutor((AccessUser)_MainUser);
            try {
                if(!executor.CreateUser(_TextUserName.Text, _TextUserPwd.Text)) {
                    return;
                }

                // Migration needs both appointments to migrate and the "take over" item (index 0)
                // chosen.
                bool migrateAll = _MainUser.GetAppointmentCountToMigrate() > 0 && _CheckMigrateAppmts.SelectedIndex == 0;

                if(_MainUser.IsMainAdmin) {
                    // Admins create the calendar with themselves as admin, migrate in the Admin
                    // role, and mark the migration as done.
                    if(executor.CreateCalendarWithAdminUser(_TextCalendarName.Text, _TextCalendarPwd.Text)) {
                        if(migrateAll) {
                            _MainUser.SetMigrationState(MigrationState.MigrateAll);
                        }
                        AccessSchedulerMigrator.GetMigrator(null).MigrateDataToOnlineScheduler(CalendarUserRole.Admin, migrateAll);
                        _MainUser.SetMigrationState(MigrationState.Migrated);
                    }
                } else {
                    // Non-admins request an entry code and validate it before being added with the
                    // Secretary or Therapist role. The code is kept for the completion page either
                    // way.
                    _CalendarEntryCode = executor.GetCalendarEntryCode().CalendarEntryCode;
                    if(migrateAll) {
                        _MainUser.SetMigrationState(MigrationState.MigrateAll);
                    }
                    var valid = executor.ValidateCalendarEntryCode(_CalendarEntryCode);
                    if(valid.isValid) {
                        executor.AddUserToCalendar(_CalendarEntryCode, _MainUser.IsMainSecretary ? CalendarUserRole.Secretary : CalendarUserRole.Therapist);
                        if(_MainUser.IsMainTherapist) {
                            if(migrateAll) {
                                _MainUser.SetMigrationState(MigrationState.MigrateAll);
                            }

                            AccessSchedulerMigrator.GetMigrator(null).MigrateDataToOnlineScheduler(CalendarUserRole.Therapist, migrateAll);
                            _MainUser.SetMigrationState(MigrationState.Migrated);
                        } else if(_MainUser.IsMainSecretary) {
                            AccessSchedulerMigrator.GetMigrator(new AccessUser(0)).MigrateDataToOnlineScheduler(CalendarUserRole.Secretary, false);
                        }
                    }
                }
                _WizardNewCalendar.SelectedPage = _PageComplete;
            } catch(CalendarInitializeException ex) {
                XtraMessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            } catch(Exception ex) {
                XtraMessageBox.Show(ex.Message, "Problem bei der Erstellung des Kalenders", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Admins see their congratulation text moved to where the joining-code label would be.
        /// Everyone else gets the entry code in bold, plus a button that copies it, and clipboard
        /// errors there are ignored.
        /// </summary>
        private void pInitializePage9Complete() {
            if(_MainUser.IsMainAdmin) {
                _LabelGratulationAdmin.Location = _LabelJoiningCode.Location;
                _LabelGratulationAdmin.Visible = true;
            } else {
                _LabelJoiningCode.Text = "Bitte teile dem Administrator dieses Kalender deinen Teilnahme Code mit: <b>" + _CalendarEntryCode + "</b>" + Environment.NewLine + "Er muss deine Teilnahme bestätigen.";

                _LabelJoiningCode.Visible = true;
                _BtnCopyJoiningCode.Visible = _BtnCopyJoiningCode.Enabled = true;
                _BtnCopyJoiningCode.Click += (s, e) => {
                    try {
                        Clipboard.Clear();
                        Clipboard.SetText(_CalendarEntryCode);
                    } catch {
                    }
                };
            }
        }

        /// <summary>
        /// Frees the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. The order in Pages sets the default Next/Back neighbours that
        /// pWizard_SelectedPageChanging overrides. It also wires the wizard events, the buttons,
        /// and FormClosing to pWizardCancelClick.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FRMWizardInitializeCalendar));
            _WizardNewCalendar = new WizardControl();
            _GALVEFENBanner = new SvgImageBox();
            _PageWelcome = new WelcomeWizardPage();
            panelControl2 = new PanelControl();
            _LabelDescriptionWelcome = new LabelControl();
            _HyperlinkHelpDesk = new HyperlinkLabelControl();
            _LabelHelpDesk = new LabelControl();
            _LabelWWWalter = new LabelControl();
            _LabelIntroduction = new LabelControl();
            _PageComplete = new CompletionWizardPage();
            _BtnCopyJoiningCode = new SimpleButton();
            panelControl1 = new PanelControl();
            _LabelGratulationAdmin = new LabelControl();
            _LabelJoiningCode = new LabelControl();
            _LabelGratulation = new LabelControl();
            labelControl7 = new LabelControl();
            _PageNewUser = new WizardPage();
            groupControl2 = new GroupControl();
            _LabelErrorInfoNewUser = new LabelControl();
            _TextUserPwd2 = new TextEdit();
            lblBenutzerPwd2 = new LabelControl();
            _LabelDescriptionNewUser = new LabelControl();
            _LabelHintUserName = new LabelControl();
            _LabelHintPWManager = new LabelControl();
            _BtnShowUserPwd = new SimpleButton();
            _TextUserPwd = new TextEdit();
            _TextUserName = new TextEdit();
            lblBenutzerPwd = new LabelControl();
            lblBenutzername = new LabelControl();
            _PanelLeftSideNewUser = new PanelControl();
            _PageNewCalendar = new WizardPage();
            groupControl3 = new GroupControl();
            _LabelHintCalendarPwd = new LabelControl();
            _BtnShowCalendarPwd = new SimpleButton();
            _LabelErrorInfoNewCalendar = new LabelControl();
            _LabelDescriptionNewCalendar = new LabelControl();
            _LabelHintCalendarName = new LabelControl();
            _TextCalendarPwd2 = new TextEdit();
            _TextCalendarPwd = new TextEdit();
            _TextCalendarName = new TextEdit();
            lblCalendarPwd2 = new LabelControl();
            lblCalendarPwd = new LabelControl();
            labelControl10 = new LabelControl();
            _PanelLeftSideNewCalendar = new PanelControl();
            _PageJoinCalendar = new WizardPage();
            groupControlFONContainer = new GroupControl();
            _LabelDescriptionJoinCalendar = new LabelControl();
            _LabelCalendarJoinInfo = new LabelControl();
            _PanelLeftSideJoinCalendar = new PanelControl();
            _PageDSGVO = new WizardPage();
            groupControl6 = new GroupControl();
            _LabelErrorInfoDSGVO = new LabelControl();
            _LabelDescriptionDSGVO = new LabelControl();
            _CheckDSGVO = new CheckEdit();
            _PanelLeftSideDSGVO = new PanelControl();
            _PageMigrateData = new WizardPage();
            groupControl5 = new GroupControl();
            _LabelErrorInfoMigrate = new LabelControl();
            _LabelDescriptionMigrate = new LabelControl();
            _LabelAppmtCountCaption = new LabelControl();
            _CheckMigrateAppmts = new RadioGroup();
            _PanelLeftSideMigrationData = new PanelControl();
            _PageSummary = new WizardPage();
            groupControl7 = new GroupControl();
            _LabelDescriptionSummary = new LabelControl();
            _LabelExecuteCalendarCrypt = new LabelControl();
            _LabelExecuteCalendarName = new LabelControl();
            _LabelExecuteUserPwd = new LabelControl();
            _LabelExecuteUserName = new LabelControl();
            _LabelDSGVOandAppmt = new LabelControl();
            labelControl6 = new LabelControl();
            labelControl8 = new LabelControl();
            labelControl3 = new LabelControl();
            labelControl5 = new LabelControl();
            _BtnCopyCredentials = new SimpleButton();
            _BtnPushExecute = new SimpleButton();
            _PanelLeftSideSummary = new PanelControl();
            _PageExecute = new WizardPage();
            _GroupControlPageExecute = new GroupControl();
            _LabelDescriptionExecute = new LabelControl();
            _TextPrintCode = new TextEdit();
            labelControl9 = new LabelControl();
            labelControl4 = new LabelControl();
            _CheckZeroKnowledge = new CheckEdit();
            _BtnPrintCrededials = new SimpleButton();
            _BtnExecute = new SimpleButton();
            _PanelLeftSideExecute = new PanelControl();
            ((ISupportInitialize)_WizardNewCalendar).BeginInit();
            _WizardNewCalendar.SuspendLayout();
            ((ISupportInitialize)_GALVEFENBanner).BeginInit();
            _PageWelcome.SuspendLayout();
            ((ISupportInitialize)panelControl2).BeginInit();
            _PageComplete.SuspendLayout();
            ((ISupportInitialize)panelControl1).BeginInit();
            _PageNewUser.SuspendLayout();
            ((ISupportInitialize)groupControl2).BeginInit();
            groupControl2.SuspendLayout();
            ((ISupportInitialize)_TextUserPwd2.Properties).BeginInit();
            ((ISupportInitialize)_TextUserPwd.Properties).BeginInit();
            ((ISupportInitialize)_TextUserName.Properties).BeginInit();
            ((ISupportInitialize)_PanelLeftSideNewUser).BeginInit();
            _PageNewCalendar.SuspendLayout();
            ((ISupportInitialize)groupControl3).BeginInit();
            groupControl3.SuspendLayout();
            ((ISupportInitialize)_TextCalendarPwd2.Properties).BeginInit();
            ((ISupportInitialize)_TextCalendarPwd.Properties).BeginInit();
            ((ISupportInitialize)_TextCalendarName.Properties).BeginInit();
            ((ISupportInitialize)_PanelLeftSideNewCalendar).BeginInit();
            _PageJoinCalendar.SuspendLayout();
            ((ISupportInitialize)groupControlFONContainer).BeginInit();
            groupControlFONContainer.SuspendLayout();
            ((ISupportInitialize)_PanelLeftSideJoinCalendar).BeginInit();
            _PageDSGVO.SuspendLayout();
            ((ISupportInitialize)groupControl6).BeginInit();
            groupControl6.SuspendLayout();
            ((ISupportInitialize)_CheckDSGVO.Properties).BeginInit();
            ((ISupportInitialize)_PanelLeftSideDSGVO).BeginInit();
            _PageMigrateData.SuspendLayout();
            ((ISupportInitialize)groupControl5).BeginInit();
            groupControl5.SuspendLayout();
            ((ISupportInitialize)_CheckMigrateAppmts.Properties).BeginInit();
            ((ISupportInitialize)_PanelLeftSideMigrationData).BeginInit();
            _PageSummary.SuspendLayout();
            ((ISupportInitialize)groupControl7).BeginInit();
            groupControl7.SuspendLayout();
            ((ISupportInitialize)_PanelLeftSideSummary).BeginInit();
            _PageExecute.SuspendLayout();
            ((ISupportInitialize)_GroupControlPageExecute).BeginInit();
            _GroupControlPageExecute.SuspendLayout();
            ((ISupportInitialize)_TextPrintCode.Properties).BeginInit();
            ((ISupportInitialize)_CheckZeroKnowledge.Properties).BeginInit();
            ((ISupportInitialize)_PanelLeftSideExecute).BeginInit();
            SuspendLayout();
            // 
            // _WizardNewCalendar
            // 
            _WizardNewCalendar.Appearance.AeroWizardTitle.FontSizeDelta = 5;
            _WizardNewCalendar.Appearance.AeroWizardTitle.ForeColor = Color.FromArgb(44, 81, 160);
            _WizardNewCalendar.Appearance.AeroWizardTitle.Options.UseFont = true;
            _WizardNewCalendar.Appearance.AeroWizardTitle.Options.UseForeColor = true;
            _WizardNewCalendar.Appearance.ExteriorPage.FontSizeDelta = 1;
            _WizardNewCalendar.Appearance.ExteriorPage.Options.UseFont = true;
            _WizardNewCalendar.Appearance.Page.FontSizeDelta = 1;
            _WizardNewCalendar.Appearance.Page.Options.UseFont = true;
            _WizardNewCalendar.Appearance.PageTitle.ForeColor = Color.FromArgb(44, 81, 160);
            _WizardNewCalendar.Appearance.PageTitle.Options.UseForeColor = true;
            _WizardNewCalendar.CancelText = "Abbrechen";
            _WizardNewCalendar.Controls.Add(_GALVEFENBanner);
            _WizardNewCalendar.Controls.Add(_PageWelcome);
            _WizardNewCalendar.Controls.Add(_PageComplete);
            _WizardNewCalendar.Controls.Add(_PageNewUser);
            _WizardNewCalendar.Controls.Add(_PageNewCalendar);
            _WizardNewCalendar.Controls.Add(_PageJoinCalendar);
            _WizardNewCalendar.Controls.Add(_PageDSGVO);
            _WizardNewCalendar.Controls.Add(_PageMigrateData);
            _WizardNewCalendar.Controls.Add(_PageSummary);
            _WizardNewCalendar.Controls.Add(_PageExecute);
            _WizardNewCalendar.Dock = DockStyle.Fill;
            _WizardNewCalendar.FinishText = "Fertig";
            _WizardNewCalendar.Name = "_WizardNewCalendar";
            _WizardNewCalendar.NextText = "Weiter >";
            _WizardNewCalendar.Pages.AddRange(new BaseWizardPage[] {
                _PageWelcome,
                _PageNewUser,
                _PageNewCalendar,
                _PageJoinCalendar,
                _PageDSGVO,
                _PageMigrateData,
                _PageSummary,
                _PageExecute,
                _PageComplete});
            _WizardNewCalendar.PreviousText = "< Zurück";
            _WizardNewCalendar.Size = new Size(919, 617);
            _WizardNewCalendar.Text = "Online Kalender einrichten";
            _WizardNewCalendar.UseAcceptButton = false;
            _WizardNewCalendar.UseCancelButton = false;
            _WizardNewCalendar.WizardStyle = WizardStyle.WizardAero;
            _WizardNewCalendar.SelectedPageChanged += new WizardPageChangedEventHandler(pWizardSelectedPageChanged);
            _WizardNewCalendar.SelectedPageChanging += new WizardPageChangingEventHandler(pWizard_SelectedPageChanging);
            _WizardNewCalendar.CancelClick += new CancelEventHandler(pWizardCancelClick);
            _WizardNewCalendar.CustomizeCommandButtons += new WizardCustomizeCommandButtonsEventHandler(pWizardCustomizeCommandButtons);
            // 
            // _GALVEFENBanner
            // 
            _GALVEFENBanner.AutoSizeInLayoutControl = true;
            _GALVEFENBanner.BackColor = Color.Transparent;
            _GALVEFENBanner.Enabled = false;
            _GALVEFENBanner.ImageAlignment = ContentAlignment.MiddleLeft;
            _GALVEFENBanner.ItemAppearance.Disabled.FillColor = Color.White;
            _GALVEFENBanner.Location = new Point(541, 6);
            _GALVEFENBanner.Name = "_GALVEFENBanner";
            _GALVEFENBanner.Size = new Size(332, 35);
            _GALVEFENBanner.SizeMode = SvgImageSizeMode.Squeeze;
            _GALVEFENBanner.SvgImage = global::drametro.scheduler.desktop.Properties.Resources.galvefen_banner;
            _GALVEFENBanner.TabIndex = 0;
            _GALVEFENBanner.TabStop = false;
            // 
            // _PageWelcome
            // 
            _PageWelcome.Controls.Add(panelControl2);
            _PageWelcome.Controls.Add(_LabelDescriptionWelcome);
            _PageWelcome.Controls.Add(_HyperlinkHelpDesk);
            _PageWelcome.Controls.Add(_LabelHelpDesk);
            _PageWelcome.Controls.Add(_LabelWWWalter);
            _PageWelcome.Controls.Add(_LabelIntroduction);
            _PageWelcome.Name = "_PageWelcome";
            _PageWelcome.ProceedText = "";
            _PageWelcome.Size = new Size(868, 406);
            _PageWelcome.Text = "           Willkommen";
            // 
            // panelControl2
            // 
            panelControl2.Appearance.BackColor = Color.FromArgb(44, 81, 160);
            panelControl2.Appearance.Options.UseBackColor = true;
            panelControl2.BorderStyle = BorderStyles.NoBorder;
            panelControl2.Dock = DockStyle.Left;
            panelControl2.Location = new Point(0, 0);
            panelControl2.Name = "panelControl2";
            panelControl2.Size = new Size(25, 406);
            panelControl2.TabIndex = 58;
            // 
            // _LabelDescriptionWelcome
            // 
            _LabelDescriptionWelcome.AllowHtmlString = true;
            _LabelDescriptionWelcome.Appearance.FontSizeDelta = 1;
            _LabelDescriptionWelcome.Appearance.FontStyleDelta = FontStyle.Italic;
            _LabelDescriptionWelcome.Appearance.ForeColor = Color.FromArgb(44, 81, 160);
            _LabelDescriptionWelcome.Appearance.Options.UseFont = true;
            _LabelDescriptionWelcome.Appearance.Options.UseForeColor = true;
            _LabelDescriptionWelcome.Appearance.Options.UseTextOptions = true;
            _LabelDescriptionWelcome.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            _LabelDescriptionWelcome.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelDescriptionWelcome.AutoSizeMode = LabelAutoSizeMode.Vertical;
            _LabelDescriptionWelcome.Location = new Point(67, 3);
            _LabelDescriptionWelcome.Name = "_LabelDescriptionWelcome";
            _LabelDescriptionWelcome.Size = new Size(766, 18);
            _LabelDescriptionWelcome.TabIndex = 56;
            _LabelDescriptionWelcome.Text = "Dieser Assistent konfiguriert deinen Zugang zum Online Kalender dieser Praxis.";
            // 
            // _HyperlinkHelpDesk
            // 
            _HyperlinkHelpDesk.Appearance.FontSizeDelta = 1;
            _HyperlinkHelpDesk.Appearance.Options.UseFont = true;
            _HyperlinkHelpDesk.Cursor = Cursors.Hand;
            _HyperlinkHelpDesk.Location = new Point(691, 330);
            _HyperlinkHelpDesk.Name = "_HyperlinkHelpDesk";
            _HyperlinkHelpDesk.Size = new Size(133, 18);
            _HyperlinkHelpDesk.TabIndex = 38;
            _HyperlinkHelpDesk.Text = "FAQ Online Kalender";
            // 
            // _LabelHelpDesk
            // 
            _LabelHelpDesk.Appearance.FontSizeDelta = 1;
            _LabelHelpDesk.Appearance.FontStyleDelta = FontStyle.Italic;
            _LabelHelpDesk.Appearance.Options.UseFont = true;
            _LabelHelpDesk.Location = new Point(546, 330);
            _LabelHelpDesk.Name = "_LabelHelpDesk";
            _LabelHelpDesk.Size = new Size(131, 18);
            _LabelHelpDesk.TabIndex = 0;
            _LabelHelpDesk.Text = "Unser HelpDesk >>";
            // 
            // _LabelWWWalter
            // 
            _LabelWWWalter.Appearance.FontSizeDelta = 7;
            _LabelWWWalter.Appearance.Options.UseFont = true;
            _LabelWWWalter.Appearance.Options.UseImage = true;
            _LabelWWWalter.Location = new Point(38, 3);
            _LabelWWWalter.Name = "_LabelWWWalter";
            _LabelWWWalter.Size = new Size(0, 30);
            _LabelWWWalter.TabIndex = 39;
            // 
            // _LabelIntroduction
            // 
            _LabelIntroduction.AllowHtmlString = true;
            _LabelIntroduction.Appearance.FontSizeDelta = 1;
            _LabelIntroduction.Appearance.Options.UseFont = true;
            _LabelIntroduction.Appearance.Options.UseTextOptions = true;
            _LabelIntroduction.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelIntroduction.Location = new Point(67, 69);
            _LabelIntroduction.Name = "_LabelIntroduction";
            _LabelIntroduction.Size = new Size(597, 54);
            _LabelIntroduction.TabIndex = 0;
            _LabelIntroduction.Text = "Der Online Kalender ist eine kostenlose Erweiterung für die <b><color=#2C51A0>DRAMETRO THERAPIE</color> <color=#FBB800>SOFTWARE.</color></b>\r\n\r\nDieser Assistent führt dich durch folgende Schritte:";
            // 
            // _PageComplete
            // 
            _PageComplete.AllowBack = false;
            _PageComplete.AllowCancel = false;
            _PageComplete.AllowNext = false;
            _PageComplete.Controls.Add(_BtnCopyJoiningCode);
            _PageComplete.Controls.Add(panelControl1);
            _PageComplete.Controls.Add(_LabelGratulationAdmin);
            _PageComplete.Controls.Add(_LabelJoiningCode);
            _PageComplete.Controls.Add(_LabelGratulation);
            _PageComplete.Controls.Add(labelControl7);
            _PageComplete.FinishText = "";
            _PageComplete.Name = "_PageComplete";
            _PageComplete.ProceedText = "";
            _PageComplete.Size = new Size(868, 406);
            _PageComplete.Text = "          Gratulation!";
            // 
            // _BtnCopyJoiningCode
            // 
            _BtnCopyJoiningCode.AllowFocus = false;
            _BtnCopyJoiningCode.Appearance.FontSizeDelta = 1;
            _BtnCopyJoiningCode.Appearance.Options.UseFont = true;
            _BtnCopyJoiningCode.Location = new Point(428, 163);
            _BtnCopyJoiningCode.Name = "_BtnCopyJoiningCode";
            _BtnCopyJoiningCode.Size = new Size(167, 33);
            _BtnCopyJoiningCode.TabIndex = 53;
            _BtnCopyJoiningCode.Text = "Code kopieren";
            _BtnCopyJoiningCode.Visible = false;
            // 
            // panelControl1
            // 
            panelControl1.Appearance.BackColor = Color.FromArgb(251, 184, 0);
            panelControl1.Appearance.Options.UseBackColor = true;
            panelControl1.BorderStyle = BorderStyles.NoBorder;
            panelControl1.Dock = DockStyle.Left;
            panelControl1.Location = new Point(0, 0);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(25, 406);
            panelControl1.TabIndex = 58;
            // 
            // _LabelGratulationAdmin
            // 
            _LabelGratulationAdmin.AllowHtmlString = true;
            _LabelGratulationAdmin.Appearance.FontSizeDelta = 1;
            _LabelGratulationAdmin.Appearance.Options.UseFont = true;
            _LabelGratulationAdmin.Appearance.Options.UseTextOptions = true;
            _LabelGratulationAdmin.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelGratulationAdmin.AutoSizeMode = LabelAutoSizeMode.Vertical;
            _LabelGratulationAdmin.Location = new Point(143, 223);
            _LabelGratulationAdmin.Name = "_LabelGratulationAdmin";
            _LabelGratulationAdmin.Size = new Size(666, 108);
            _LabelGratulationAdmin.TabIndex = 52;
            _LabelGratulationAdmin.Text = resources.GetString("_LabelGratulationAdmin.Text");
            _LabelGratulationAdmin.Visible = false;
            // 
            // _LabelJoiningCode
            // 
            _LabelJoiningCode.AllowHtmlString = true;
            _LabelJoiningCode.Appearance.FontSizeDelta = 1;
            _LabelJoiningCode.Appearance.Options.UseFont = true;
            _LabelJoiningCode.Appearance.Options.UseTextOptions = true;
            _LabelJoiningCode.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelJoiningCode.AutoSizeMode = LabelAutoSizeMode.Vertical;
            _LabelJoiningCode.Location = new Point(67, 78);
            _LabelJoiningCode.Name = "_LabelJoiningCode";
            _LabelJoiningCode.Size = new Size(415, 0);
            _LabelJoiningCode.TabIndex = 52;
            _LabelJoiningCode.Visible = false;
            // 
            // _LabelGratulation
            // 
            _LabelGratulation.AllowHtmlString = true;
            _LabelGratulation.Appearance.FontSizeDelta = 1;
            _LabelGratulation.Appearance.ForeColor = Color.FromArgb(251, 184, 0);
            _LabelGratulation.Appearance.Options.UseFont = true;
            _LabelGratulation.Appearance.Options.UseForeColor = true;
            _LabelGratulation.Appearance.Options.UseTextOptions = true;
            _LabelGratulation.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelGratulation.AutoSizeMode = LabelAutoSizeMode.Vertical;
            _LabelGratulation.Location = new Point(67, 29);
            _LabelGratulation.Name = "_LabelGratulation";
            _LabelGratulation.Size = new Size(599, 18);
            _LabelGratulation.TabIndex = 51;
            _LabelGratulation.Text = "<b>Dein Online Kalender ist einsatzbereit!</b>";
            // 
            // labelControl7
            // 
            labelControl7.Appearance.FontSizeDelta = 7;
            labelControl7.Appearance.Options.UseFont = true;
            labelControl7.Appearance.Options.UseImage = true;
            labelControl7.Location = new Point(477, 322);
            labelControl7.Name = "labelControl7";
            labelControl7.Size = new Size(0, 30);
            labelControl7.TabIndex = 48;
            // 
            // _PageNewUser
            // 
            _PageNewUser.Controls.Add(groupControl2);
            _PageNewUser.Controls.Add(_PanelLeftSideNewUser);
            _PageNewUser.DescriptionText = "";
            _PageNewUser.Name = "_PageNewUser";
            _PageNewUser.Size = new Size(868, 406);
            _PageNewUser.Text = "          Dein Login Zugang";
            // 
            // groupControl2
            // 
            groupControl2.Appearance.BackColor = Color.White;
            groupControl2.Appearance.Options.UseBackColor = true;
            groupControl2.BorderStyle = BorderStyles.NoBorder;
            groupControl2.CaptionLocation = Locations.Top;
            groupControl2.Controls.Add(_LabelErrorInfoNewUser);
            groupControl2.Controls.Add(_TextUserPwd2);
            groupControl2.Controls.Add(lblBenutzerPwd2);
            groupControl2.Controls.Add(_LabelDescriptionNewUser);
            groupControl2.Controls.Add(_LabelHintUserName);
            groupControl2.Controls.Add(_LabelHintPWManager);
            groupControl2.Controls.Add(_BtnShowUserPwd);
            groupControl2.Controls.Add(_TextUserPwd);
            groupControl2.Controls.Add(_TextUserName);
            groupControl2.Controls.Add(lblBenutzerPwd);
            groupControl2.Controls.Add(lblBenutzername);
            groupControl2.Dock = DockStyle.Fill;
            groupControl2.Location = new Point(25, 0);
            groupControl2.Name = "groupControl2";
            groupControl2.Size = new Size(843, 406);
            groupControl2.TabIndex = 0;
            // 
            // _LabelErrorInfoNewUser
            // 
            _LabelErrorInfoNewUser.AllowHtmlString = true;
            _LabelErrorInfoNewUser.Appearance.FontSizeDelta = 1;
            _LabelErrorInfoNewUser.Appearance.FontStyleDelta = FontStyle.Italic;
            _LabelErrorInfoNewUser.Appearance.ForeColor = Color.FromArgb(192, 0, 0);
            _LabelErrorInfoNewUser.Appearance.Options.UseFont = true;
            _LabelErrorInfoNewUser.Appearance.Options.UseForeColor = true;
            _LabelErrorInfoNewUser.Appearance.Options.UseTextOptions = true;
            _LabelErrorInfoNewUser.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            _LabelErrorInfoNewUser.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelErrorInfoNewUser.AutoSizeMode = LabelAutoSizeMode.Vertical;
            _LabelErrorInfoNewUser.Dock = DockStyle.Bottom;
            _LabelErrorInfoNewUser.ImageAlignToText = ImageAlignToText.LeftCenter;
            _LabelErrorInfoNewUser.ImageOptions.Alignment = ContentAlignment.MiddleLeft;
            _LabelErrorInfoNewUser.ImageOptions.SvgImage = global::drametro.scheduler.desktop.Properties.Resources.msg_exclamation;
            _LabelErrorInfoNewUser.ImageOptions.SvgImageSize = new Size(32, 32);
            _LabelErrorInfoNewUser.IndentBetweenImageAndText = 6;
            _LabelErrorInfoNewUser.Location = new Point(0, 362);
            _LabelErrorInfoNewUser.Name = "_LabelErrorInfoNewUser";
            _LabelErrorInfoNewUser.Size = new Size(843, 44);
            _LabelErrorInfoNewUser.TabIndex = 58;
            _LabelErrorInfoNewUser.Text = "Error text";
            _LabelErrorInfoNewUser.Visible = false;
            // 
            // _TextUserPwd2
            // 
            _TextUserPwd2.Location = new Point(71, 235);
            _TextUserPwd2.Name = "_TextUserPwd2";
            _TextUserPwd2.Properties.Appearance.BorderColor = Color.Gray;
            _TextUserPwd2.Properties.Appearance.FontSizeDelta = 1;
            _TextUserPwd2.Properties.Appearance.Options.UseBorderColor = true;
            _TextUserPwd2.Properties.Appearance.Options.UseFont = true;
            _TextUserPwd2.Properties.AppearanceFocused.BorderColor = Color.FromArgb(0, 0, 192);
            _TextUserPwd2.Properties.AppearanceFocused.Options.UseBorderColor = true;
            _TextUserPwd2.Properties.BorderStyle = BorderStyles.Simple;
            _TextUserPwd2.Properties.NullValuePrompt = "Beachte bitte die Hinweise nebenan";
            _TextUserPwd2.Properties.PasswordChar = '•';
            _TextUserPwd2.Size = new Size(283, 24);
            _TextUserPwd2.TabIndex = 32;
            // 
            // lblBenutzerPwd2
            // 
            lblBenutzerPwd2.Appearance.FontSizeDelta = 1;
            lblBenutzerPwd2.Appearance.FontStyleDelta = FontStyle.Bold;
            lblBenutzerPwd2.Appearance.Options.UseFont = true;
            lblBenutzerPwd2.Location = new Point(42, 211);
            lblBenutzerPwd2.Name = "lblBenutzerPwd2";
            lblBenutzerPwd2.Size = new Size(206, 18);
            lblBenutzerPwd2.TabIndex = 57;
            lblBenutzerPwd2.Text = "Passwort bitte wiederholen";
            // 
            // _LabelDescriptionNewUser
            // 
            _LabelDescriptionNewUser.AllowHtmlString = true;
            _LabelDescriptionNewUser.Appearance.FontSizeDelta = 1;
            _LabelDescriptionNewUser.Appearance.FontStyleDelta = FontStyle.Italic;
            _LabelDescriptionNewUser.Appearance.ForeColor = Color.FromArgb(44, 81, 160);
            _LabelDescriptionNewUser.Appearance.Options.UseFont = true;
            _LabelDescriptionNewUser.Appearance.Options.UseForeColor = true;
            _LabelDescriptionNewUser.Appearance.Options.UseTextOptions = true;
            _LabelDescriptionNewUser.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            _LabelDescriptionNewUser.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelDescriptionNewUser.AutoSizeMode = LabelAutoSizeMode.Vertical;
            _LabelDescriptionNewUser.Location = new Point(42, 3);
            _LabelDescriptionNewUser.Name = "_LabelDescriptionNewUser";
            _LabelDescriptionNewUser.Size = new Size(782, 36);
            _LabelDescriptionNewUser.TabIndex = 55;
            _LabelDescriptionNewUser.Text = "Da jeder Benutzer über einen eigenen Zugang zum Kalender verfügt,\r\nmuss dieser durch ein <b>Passwort geschützt</b> werden.";
            // 
            // _LabelHintUserName
            // 
            _LabelHintUserName.Appearance.FontSizeDelta = 1;
            _LabelHintUserName.Appearance.FontStyleDelta = FontStyle.Italic;
            _LabelHintUserName.Appearance.Options.UseFont = true;
            _LabelHintUserName.Location = new Point(396, 114);
            _LabelHintUserName.Name = "_LabelHintUserName";
            _LabelHintUserName.Size = new Size(351, 18);
            _LabelHintUserName.TabIndex = 54;
            _LabelHintUserName.Text = "Dein Login Name (mind 2 Zeichen; keine Leerzeichen)";
            // 
            // _LabelHintPWManager
            // 
            _LabelHintPWManager.AllowHtmlString = true;
            _LabelHintPWManager.Appearance.FontSizeDelta = 1;
            _LabelHintPWManager.Appearance.FontStyleDelta = FontStyle.Italic;
            _LabelHintPWManager.Appearance.Options.UseFont = true;
            _LabelHintPWManager.Appearance.Options.UseTextOptions = true;
            _LabelHintPWManager.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelHintPWManager.Location = new Point(396, 175);
            _LabelHintPWManager.Name = "_LabelHintPWManager";
            _LabelHintPWManager.Size = new Size(387, 108);
            _LabelHintPWManager.TabIndex = 51;
            _LabelHintPWManager.Text = resources.GetString("_LabelHintPWManager.Text");
            // 
            // _BtnShowUserPwd
            // 
            _BtnShowUserPwd.AllowFocus = false;
            _BtnShowUserPwd.ImageOptions.Location = ImageLocation.MiddleCenter;
            _BtnShowUserPwd.ImageOptions.SvgImage = global::drametro.scheduler.desktop.Properties.Resources.symbol_eye_on;
            _BtnShowUserPwd.ImageOptions.SvgImageSize = new Size(16, 16);
            _BtnShowUserPwd.Location = new Point(360, 171);
            _BtnShowUserPwd.Name = "_BtnShowUserPwd";
            _BtnShowUserPwd.ShowFocusRectangle = DefaultBoolean.False;
            _BtnShowUserPwd.Size = new Size(24, 24);
            _BtnShowUserPwd.TabIndex = 33;
            _BtnShowUserPwd.TabStop = false;
            _BtnShowUserPwd.ToolTip = "Zeige Passwort im Klartext";
            // 
            // _TextUserPwd
            // 
            _TextUserPwd.Location = new Point(71, 172);
            _TextUserPwd.Name = "_TextUserPwd";
            _TextUserPwd.Properties.Appearance.BorderColor = Color.Gray;
            _TextUserPwd.Properties.Appearance.FontSizeDelta = 1;
            _TextUserPwd.Properties.Appearance.Options.UseBorderColor = true;
            _TextUserPwd.Properties.Appearance.Options.UseFont = true;
            _TextUserPwd.Properties.AppearanceFocused.BorderColor = Color.FromArgb(0, 0, 192);
            _TextUserPwd.Properties.AppearanceFocused.Options.UseBorderColor = true;
            _TextUserPwd.Properties.BorderStyle = BorderStyles.Simple;
            _TextUserPwd.Properties.NullValuePrompt = "Beachte bitte die Hinweise nebenan";
            _TextUserPwd.Properties.PasswordChar = '•';
            _TextUserPwd.Size = new Size(283, 24);
            _TextUserPwd.TabIndex = 31;
            // 
            // _TextUserName
            // 
            _TextUserName.Location = new Point(71, 111);
            _TextUserName.Name = "_TextUserName";
            _TextUserName.Properties.Appearance.BorderColor = Color.Gray;
            _TextUserName.Properties.Appearance.FontSizeDelta = 1;
            _TextUserName.Properties.Appearance.Options.UseBorderColor = true;
            _TextUserName.Properties.Appearance.Options.UseFont = true;
            _TextUserName.Properties.AppearanceFocused.BorderColor = Color.FromArgb(0, 0, 192);
            _TextUserName.Properties.AppearanceFocused.Options.UseBorderColor = true;
            _TextUserName.Properties.BorderStyle = BorderStyles.Simple;
            _TextUserName.Size = new Size(283, 24);
            _TextUserName.TabIndex = 30;
            // 
            // lblBenutzerPwd
            // 
            lblBenutzerPwd.Appearance.FontSizeDelta = 1;
            lblBenutzerPwd.Appearance.FontStyleDelta = FontStyle.Bold;
            lblBenutzerPwd.Appearance.Options.UseFont = true;
            lblBenutzerPwd.Location = new Point(42, 150);
            lblBenutzerPwd.Name = "lblBenutzerPwd";
            lblBenutzerPwd.Size = new Size(136, 18);
            lblBenutzerPwd.TabIndex = 36;
            lblBenutzerPwd.Text = "Benutzerpasswort";
            // 
            // lblBenutzername
            // 
            lblBenutzername.Appearance.FontSizeDelta = 1;
            lblBenutzername.Appearance.FontStyleDelta = FontStyle.Bold;
            lblBenutzername.Appearance.Options.UseFont = true;
            lblBenutzername.Location = new Point(42, 88);
            lblBenutzername.Name = "lblBenutzername";
            lblBenutzername.Size = new Size(107, 18);
            lblBenutzername.TabIndex = 36;
            lblBenutzername.Text = "Benutzername";
            // 
            // _PanelLeftSideNewUser
            // 
            _PanelLeftSideNewUser.BorderStyle = BorderStyles.NoBorder;
            _PanelLeftSideNewUser.Dock = DockStyle.Left;
            _PanelLeftSideNewUser.Location = new Point(0, 0);
            _PanelLeftSideNewUser.Name = "_PanelLeftSideNewUser";
            _PanelLeftSideNewUser.Size = new Size(25, 406);
            _PanelLeftSideNewUser.TabIndex = 54;
            // 
            // _PageNewCalendar
            // 
            _PageNewCalendar.Controls.Add(groupControl3);
            _PageNewCalendar.Controls.Add(_PanelLeftSideNewCalendar);
            _PageNewCalendar.Name = "_PageNewCalendar";
            _PageNewCalendar.Size = new Size(868, 406);
            _PageNewCalendar.Text = "          Einen neuen Kalender einrichten";
            // 
            // groupControl3
            // 
            groupControl3.Appearance.BackColor = Color.White;
            groupControl3.Appearance.Options.UseBackColor = true;
            groupControl3.BorderStyle = BorderStyles.NoBorder;
            groupControl3.CaptionLocation = Locations.Top;
            groupControl3.Controls.Add(_LabelHintCalendarPwd);
            groupControl3.Controls.Add(_BtnShowCalendarPwd);
            groupControl3.Controls.Add(_LabelErrorInfoNewCalendar);
            groupControl3.Controls.Add(_LabelDescriptionNewCalendar);
            groupControl3.Controls.Add(_LabelHintCalendarName);
            groupControl3.Controls.Add(_TextCalendarPwd2);
            groupControl3.Controls.Add(_TextCalendarPwd);
            groupControl3.Controls.Add(_TextCalendarName);
            groupControl3.Controls.Add(lblCalendarPwd2);
            groupControl3.Controls.Add(lblCalendarPwd);
            groupControl3.Controls.Add(labelControl10);
            groupControl3.Dock = DockStyle.Fill;
            groupControl3.Location = new Point(25, 0);
            groupControl3.Name = "groupControl3";
            groupControl3.Size = new Size(843, 406);
            groupControl3.TabIndex = 1;
            // 
            // _LabelHintCalendarPwd
            // 
            _LabelHintCalendarPwd.AllowHtmlString = true;
            _LabelHintCalendarPwd.Appearance.FontSizeDelta = 1;
            _LabelHintCalendarPwd.Appearance.FontStyleDelta = FontStyle.Italic;
            _LabelHintCalendarPwd.Appearance.Options.UseFont = true;
            _LabelHintCalendarPwd.Appearance.Options.UseTextOptions = true;
            _LabelHintCalendarPwd.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelHintCalendarPwd.Location = new Point(396, 174);
            _LabelHintCalendarPwd.Name = "_LabelHintCalendarPwd";
            _LabelHintCalendarPwd.Size = new Size(376, 108);
            _LabelHintCalendarPwd.TabIndex = 66;
            _LabelHintCalendarPwd.Text = resources.GetString("_LabelHintCalendarPwd.Text");
            // 
            // _BtnShowCalendarPwd
            // 
            _BtnShowCalendarPwd.AllowFocus = false;
            _BtnShowCalendarPwd.ImageOptions.Location = ImageLocation.MiddleCenter;
            _BtnShowCalendarPwd.ImageOptions.SvgImage = global::drametro.scheduler.desktop.Properties.Resources.symbol_eye_on;
            _BtnShowCalendarPwd.ImageOptions.SvgImageSize = new Size(16, 16);
            _BtnShowCalendarPwd.Location = new Point(360, 174);
            _BtnShowCalendarPwd.Name = "_BtnShowCalendarPwd";
            _BtnShowCalendarPwd.ShowFocusRectangle = DefaultBoolean.False;
            _BtnShowCalendarPwd.Size = new Size(24, 24);
            _BtnShowCalendarPwd.TabIndex = 64;
            _BtnShowCalendarPwd.TabStop = false;
            _BtnShowCalendarPwd.ToolTip = "Zeige Passwort im Klartext";
            // 
            // _LabelErrorInfoNewCalendar
            // 
            _LabelErrorInfoNewCalendar.AllowHtmlString = true;
            _LabelErrorInfoNewCalendar.Appearance.FontSizeDelta = 1;
            _LabelErrorInfoNewCalendar.Appearance.FontStyleDelta = FontStyle.Italic;
            _LabelErrorInfoNewCalendar.Appearance.ForeColor = Color.FromArgb(192, 0, 0);
            _LabelErrorInfoNewCalendar.Appearance.Options.UseFont = true;
            _LabelErrorInfoNewCalendar.Appearance.Options.UseForeColor = true;
            _LabelErrorInfoNewCalendar.Appearance.Options.UseTextOptions = true;
            _LabelErrorInfoNewCalendar.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            _LabelErrorInfoNewCalendar.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelErrorInfoNewCalendar.AutoSizeMode = LabelAutoSizeMode.Vertical;
            _LabelErrorInfoNewCalendar.Dock = DockStyle.Bottom;
            _LabelErrorInfoNewCalendar.ImageAlignToText = ImageAlignToText.LeftCenter;
            _LabelErrorInfoNewCalendar.ImageOptions.Alignment = ContentAlignment.MiddleLeft;
            _LabelErrorInfoNewCalendar.ImageOptions.SvgImage = global::drametro.scheduler.desktop.Properties.Resources.msg_exclamation;
            _LabelErrorInfoNewCalendar.ImageOptions.SvgImageSize = new Size(32, 32);
            _LabelErrorInfoNewCalendar.IndentBetweenImageAndText = 6;
            _LabelErrorInfoNewCalendar.Location = new Point(0, 362);
            _LabelErrorInfoNewCalendar.Name = "_LabelErrorInfoNewCalendar";
            _LabelErrorInfoNewCalendar.Size = new Size(843, 44);
            _LabelErrorInfoNewCalendar.TabIndex = 63;
            _LabelErrorInfoNewCalendar.Text = "Error text";
            _LabelErrorInfoNewCalendar.Visible = false;
            // 
            // _LabelDescriptionNewCalendar
            // 
            _LabelDescriptionNewCalendar.AllowHtmlString = true;
            _LabelDescriptionNewCalendar.Appearance.FontSizeDelta = 1;
            _LabelDescriptionNewCalendar.Appearance.FontStyleDelta = FontStyle.Italic;
            _LabelDescriptionNewCalendar.Appearance.ForeColor = Color.FromArgb(44, 81, 160);
            _LabelDescriptionNewCalendar.Appearance.Options.UseFont = true;
            _LabelDescriptionNewCalendar.Appearance.Options.UseForeColor = true;
            _LabelDescriptionNewCalendar.Appearance.Options.UseTextOptions = true;
            _LabelDescriptionNewCalendar.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            _LabelDescriptionNewCalendar.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelDescriptionNewCalendar.AutoSizeMode = LabelAutoSizeMode.Vertical;
            _LabelDescriptionNewCalendar.Location = new Point(42, 3);
            _LabelDescriptionNewCalendar.Name = "_LabelDescriptionNewCalendar";
            _LabelDescriptionNewCalendar.Size = new Size(799, 54);
            _LabelDescriptionNewCalendar.TabIndex = 62;
            _LabelDescriptionNewCalendar.Text = "Das wird der Kalender deiner Praxis(gemeinschaft).\r\n<b>Du bist der Administrator dieses Kalenders.</b>\r\nDeine Kolleginnen und der Sekretär können diesem Kalender beitreten.";
            // 
            // _LabelHintCalendarName
            // 
            _LabelHintCalendarName.Appearance.FontSizeDelta = 1;
            _LabelHintCalendarName.Appearance.FontStyleDelta = FontStyle.Italic;
            _LabelHintCalendarName.Appearance.Options.UseFont = true;
            _LabelHintCalendarName.Location = new Point(396, 115);
            _LabelHintCalendarName.Name = "_LabelHintCalendarName";
            _LabelHintCalendarName.Size = new Size(272, 18);
            _LabelHintCalendarName.TabIndex = 61;
            _LabelHintCalendarName.Text = "Verwende einen aussagekräftigen Namen";
            // 
            // _TextCalendarPwd2
            // 
            _TextCalendarPwd2.Location = new Point(71, 235);
            _TextCalendarPwd2.Name = "_TextCalendarPwd2";
            _TextCalendarPwd2.Properties.Appearance.BorderColor = Color.Gray;
            _TextCalendarPwd2.Properties.Appearance.FontSizeDelta = 1;
            _TextCalendarPwd2.Properties.Appearance.Options.UseBorderColor = true;
            _TextCalendarPwd2.Properties.Appearance.Options.UseFont = true;
            _TextCalendarPwd2.Properties.AppearanceFocused.BorderColor = Color.FromArgb(0, 0, 192);
            _TextCalendarPwd2.Properties.AppearanceFocused.Options.UseBorderColor = true;
            _TextCalendarPwd2.Properties.BorderStyle = BorderStyles.Simple;
            _TextCalendarPwd2.Properties.NullValuePrompt = "Beachte bitte die Hinweise nebenan";
            _TextCalendarPwd2.Properties.PasswordChar = '•';
            _TextCalendarPwd2.Size = new Size(283, 24);
            _TextCalendarPwd2.TabIndex = 57;
            // 
            // _TextCalendarPwd
            // 
            _TextCalendarPwd.Location = new Point(71, 174);
            _TextCalendarPwd.Name = "_TextCalendarPwd";
            _TextCalendarPwd.Properties.Appearance.BorderColor = Color.Gray;
            _TextCalendarPwd.Properties.Appearance.FontSizeDelta = 1;
            _TextCalendarPwd.Properties.Appearance.Options.UseBorderColor = true;
            _TextCalendarPwd.Properties.Appearance.Options.UseFont = true;
            _TextCalendarPwd.Properties.AppearanceFocused.BorderColor = Color.FromArgb(0, 0, 192);
            _TextCalendarPwd.Properties.AppearanceFocused.Options.UseBorderColor = true;
            _TextCalendarPwd.Properties.BorderStyle = BorderStyles.Simple;
            _TextCalendarPwd.Properties.NullValuePrompt = "Beachte bitte die Hinweise nebenan";
            _TextCalendarPwd.Properties.PasswordChar = '•';
            _TextCalendarPwd.Size = new Size(283, 24);
            _TextCalendarPwd.TabIndex = 56;
            // 
            // _TextCalendarName
            // 
            _TextCalendarName.Location = new Point(71, 112);
            _TextCalendarName.Name = "_TextCalendarName";
            _TextCalendarName.Properties.Appearance.BorderColor = Color.Gray;
            _TextCalendarName.Properties.Appearance.FontSizeDelta = 1;
            _TextCalendarName.Properties.Appearance.Options.UseBorderColor = true;
            _TextCalendarName.Properties.Appearance.Options.UseFont = true;
            _TextCalendarName.Properties.AppearanceFocused.BorderColor = Color.FromArgb(0, 0, 192);
            _TextCalendarName.Properties.AppearanceFocused.Options.UseBorderColor = true;
            _TextCalendarName.Properties.BorderStyle = BorderStyles.Simple;
            _TextCalendarName.Size = new Size(283, 24);
            _TextCalendarName.TabIndex = 55;
            // 
            // lblCalendarPwd2
            // 
            lblCalendarPwd2.Appearance.FontSizeDelta = 1;
            lblCalendarPwd2.Appearance.FontStyleDelta = FontStyle.Bold;
            lblCalendarPwd2.Appearance.Options.UseFont = true;
            lblCalendarPwd2.Location = new Point(42, 211);
            lblCalendarPwd2.Name = "lblCalendarPwd2";
            lblCalendarPwd2.Size = new Size(206, 18);
            lblCalendarPwd2.TabIndex = 58;
            lblCalendarPwd2.Text = "Passwort bitte wiederholen";
            // 
            // lblCalendarPwd
            // 
            lblCalendarPwd.Appearance.FontSizeDelta = 1;
            lblCalendarPwd.Appearance.FontStyleDelta = FontStyle.Bold;
            lblCalendarPwd.Appearance.Options.UseFont = true;
            lblCalendarPwd.Location = new Point(42, 150);
            lblCalendarPwd.Name = "lblCalendarPwd";
            lblCalendarPwd.Size = new Size(280, 18);
            lblCalendarPwd.TabIndex = 58;
            lblCalendarPwd.Text = "Passwort für private Verschlüsselung";
            // 
            // labelControl10
            // 
            labelControl10.Appearance.FontSizeDelta = 1;
            labelControl10.Appearance.FontStyleDelta = FontStyle.Bold;
            labelControl10.Appearance.Options.UseFont = true;
            labelControl10.Location = new Point(42, 88);
            labelControl10.Name = "labelControl10";
            labelControl10.Size = new Size(263, 18);
            labelControl10.TabIndex = 59;
            labelControl10.Text = "Name / Bezeichnung des Kalenders";
            // 
            // _PanelLeftSideNewCalendar
            // 
            _PanelLeftSideNewCalendar.BorderStyle = BorderStyles.NoBorder;
            _PanelLeftSideNewCalendar.Dock = DockStyle.Left;
            _PanelLeftSideNewCalendar.Location = new Point(0, 0);
            _PanelLeftSideNewCalendar.Name = "_PanelLeftSideNewCalendar";
            _PanelLeftSideNewCalendar.Size = new Size(25, 406);
            _PanelLeftSideNewCalendar.TabIndex = 55;
            // 
            // _PageJoinCalendar
            // 
            _PageJoinCalendar.AllowFinish = false;
            _PageJoinCalendar.Controls.Add(groupControlFONContainer);
            _PageJoinCalendar.Controls.Add(_PanelLeftSideJoinCalendar);
            _PageJoinCalendar.DescriptionText = "";
            _PageJoinCalendar.Name = "_PageJoinCalendar";
            _PageJoinCalendar.Size = new Size(868, 406);
            _PageJoinCalendar.Text = "          Dem Kalender dieser Praxis beitreten";
            // 
            // groupControlFONContainer
            // 
            groupControlFONContainer.Appearance.BackColor = Color.White;
            groupControlFONContainer.Appearance.Options.UseBackColor = true;
            groupControlFONContainer.BorderStyle = BorderStyles.NoBorder;
            groupControlFONContainer.CaptionLocation = Locations.Top;
            groupControlFONContainer.Controls.Add(_LabelDescriptionJoinCalendar);
            groupControlFONContainer.Controls.Add(_LabelCalendarJoinInfo);
            groupControlFONContainer.Dock = DockStyle.Fill;
            groupControlFONContainer.Location = new Point(25, 0);
            groupControlFONContainer.Name = "groupControlFONContainer";
            groupControlFONContainer.Size = new Size(843, 406);
            groupControlFONContainer.TabIndex = 37;
            // 
            // _LabelDescriptionJoinCalendar
            // 
            _LabelDescriptionJoinCalendar.AllowHtmlString = true;
            _LabelDescriptionJoinCalendar.Appearance.FontSizeDelta = 1;
            _LabelDescriptionJoinCalendar.Appearance.FontStyleDelta = FontStyle.Italic;
            _LabelDescriptionJoinCalendar.Appearance.ForeColor = Color.FromArgb(44, 81, 160);
            _LabelDescriptionJoinCalendar.Appearance.Options.UseFont = true;
            _LabelDescriptionJoinCalendar.Appearance.Options.UseForeColor = true;
            _LabelDescriptionJoinCalendar.Appearance.Options.UseTextOptions = true;
            _LabelDescriptionJoinCalendar.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            _LabelDescriptionJoinCalendar.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelDescriptionJoinCalendar.AutoSizeMode = LabelAutoSizeMode.Vertical;
            _LabelDescriptionJoinCalendar.Location = new Point(42, 3);
            _LabelDescriptionJoinCalendar.Name = "_LabelDescriptionJoinCalendar";
            _LabelDescriptionJoinCalendar.Size = new Size(782, 18);
            _LabelDescriptionJoinCalendar.TabIndex = 56;
            _LabelDescriptionJoinCalendar.Text = "Mit Hilfe dieses Assistenten kannst du dem Kalender dieser Praxis beitreten.";
            // 
            // _LabelCalendarJoinInfo
            // 
            _LabelCalendarJoinInfo.AllowHtmlString = true;
            _LabelCalendarJoinInfo.Appearance.FontSizeDelta = 1;
            _LabelCalendarJoinInfo.Appearance.Options.UseFont = true;
            _LabelCalendarJoinInfo.Appearance.Options.UseTextOptions = true;
            _LabelCalendarJoinInfo.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelCalendarJoinInfo.Location = new Point(42, 62);
            _LabelCalendarJoinInfo.Name = "_LabelCalendarJoinInfo";
            _LabelCalendarJoinInfo.Size = new Size(618, 198);
            _LabelCalendarJoinInfo.TabIndex = 46;
            _LabelCalendarJoinInfo.Text = resources.GetString("_LabelCalendarJoinInfo.Text");
            // 
            // _PanelLeftSideJoinCalendar
            // 
            _PanelLeftSideJoinCalendar.BorderStyle = BorderStyles.NoBorder;
            _PanelLeftSideJoinCalendar.Dock = DockStyle.Left;
            _PanelLeftSideJoinCalendar.Location = new Point(0, 0);
            _PanelLeftSideJoinCalendar.Name = "_PanelLeftSideJoinCalendar";
            _PanelLeftSideJoinCalendar.Size = new Size(25, 406);
            _PanelLeftSideJoinCalendar.TabIndex = 56;
            // 
            // _PageDSGVO
            // 
            _PageDSGVO.AllowFinish = false;
            _PageDSGVO.Controls.Add(groupControl6);
            _PageDSGVO.Controls.Add(_PanelLeftSideDSGVO);
            _PageDSGVO.DescriptionText = " ";
            _PageDSGVO.Name = "_PageDSGVO";
            _PageDSGVO.Size = new Size(868, 406);
            _PageDSGVO.Text = "          DSGVO";
            // 
            // groupControl6
            // 
            groupControl6.Appearance.BackColor = Color.White;
            groupControl6.Appearance.Options.UseBackColor = true;
            groupControl6.BorderStyle = BorderStyles.NoBorder;
            groupControl6.CaptionLocation = Locations.Top;
            groupControl6.Controls.Add(_LabelErrorInfoDSGVO);
            groupControl6.Controls.Add(_LabelDescriptionDSGVO);
            groupControl6.Controls.Add(_CheckDSGVO);
            groupControl6.Dock = DockStyle.Fill;
            groupControl6.Location = new Point(25, 0);
            groupControl6.Name = "groupControl6";
            groupControl6.Size = new Size(843, 406);
            groupControl6.TabIndex = 39;
            // 
            // _LabelErrorInfoDSGVO
            // 
            _LabelErrorInfoDSGVO.AllowHtmlString = true;
            _LabelErrorInfoDSGVO.Appearance.FontSizeDelta = 1;
            _LabelErrorInfoDSGVO.Appearance.FontStyleDelta = FontStyle.Italic;
            _LabelErrorInfoDSGVO.Appearance.ForeColor = Color.FromArgb(192, 0, 0);
            _LabelErrorInfoDSGVO.Appearance.Options.UseFont = true;
            _LabelErrorInfoDSGVO.Appearance.Options.UseForeColor = true;
            _LabelErrorInfoDSGVO.Appearance.Options.UseTextOptions = true;
            _LabelErrorInfoDSGVO.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            _LabelErrorInfoDSGVO.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelErrorInfoDSGVO.AutoSizeMode = LabelAutoSizeMode.Vertical;
            _LabelErrorInfoDSGVO.Dock = DockStyle.Bottom;
            _LabelErrorInfoDSGVO.ImageAlignToText = ImageAlignToText.LeftCenter;
            _LabelErrorInfoDSGVO.ImageOptions.Alignment = ContentAlignment.MiddleLeft;
            _LabelErrorInfoDSGVO.ImageOptions.SvgImage = global::drametro.scheduler.desktop.Properties.Resources.msg_exclamation;
            _LabelErrorInfoDSGVO.ImageOptions.SvgImageSize = new Size(32, 32);
            _LabelErrorInfoDSGVO.IndentBetweenImageAndText = 6;
            _LabelErrorInfoDSGVO.Location = new Point(0, 362);
            _LabelErrorInfoDSGVO.Name = "_LabelErrorInfoDSGVO";
            _LabelErrorInfoDSGVO.Size = new Size(843, 44);
            _LabelErrorInfoDSGVO.TabIndex = 64;
            _LabelErrorInfoDSGVO.Text = "Error text";
            _LabelErrorInfoDSGVO.Visible = false;
            // 
            // _LabelDescriptionDSGVO
            // 
            _LabelDescriptionDSGVO.AllowHtmlString = true;
            _LabelDescriptionDSGVO.Appearance.FontSizeDelta = 1;
            _LabelDescriptionDSGVO.Appearance.FontStyleDelta = FontStyle.Italic;
            _LabelDescriptionDSGVO.Appearance.ForeColor = Color.FromArgb(44, 81, 160);
            _LabelDescriptionDSGVO.Appearance.Options.UseFont = true;
            _LabelDescriptionDSGVO.Appearance.Options.UseForeColor = true;
            _LabelDescriptionDSGVO.Appearance.Options.UseTextOptions = true;
            _LabelDescriptionDSGVO.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            _LabelDescriptionDSGVO.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelDescriptionDSGVO.AutoSizeMode = LabelAutoSizeMode.Vertical;
            _LabelDescriptionDSGVO.Location = new Point(42, 3);
            _LabelDescriptionDSGVO.Name = "_LabelDescriptionDSGVO";
            _LabelDescriptionDSGVO.Size = new Size(761, 36);
            _LabelDescriptionDSGVO.TabIndex = 63;
            _LabelDescriptionDSGVO.Text = "Die <b>Datenschutzbestimmungen</b> müssen akzeptiert werden.\r\nEin <b>Auftragsverarbeitungsvertrag</b> wird ausgestellt werden.";
            // 
            // _CheckDSGVO
            // 
            _CheckDSGVO.EditValue = true;
            _CheckDSGVO.Location = new Point(42, 232);
            _CheckDSGVO.Name = "_CheckDSGVO";
            _CheckDSGVO.Properties.AllowHtmlDraw = DefaultBoolean.True;
            _CheckDSGVO.Properties.Appearance.FontSizeDelta = 1;
            _CheckDSGVO.Properties.Appearance.ForeColor = Color.FromArgb(251, 184, 0);
            _CheckDSGVO.Properties.Appearance.Options.UseFont = true;
            _CheckDSGVO.Properties.Appearance.Options.UseForeColor = true;
            _CheckDSGVO.Properties.Appearance.Options.UseTextOptions = true;
            _CheckDSGVO.Properties.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _CheckDSGVO.Properties.AutoWidth = true;
            _CheckDSGVO.Properties.Caption = "Ich habe die Bedingungen der <b>Datenschutzbestimmungen gelesen</b>\r\nund <b>akzeptiere sie</b> hiermit.";
            _CheckDSGVO.Size = new Size(487, 40);
            _CheckDSGVO.TabIndex = 1;
            // 
            // _PanelLeftSideDSGVO
            // 
            _PanelLeftSideDSGVO.Appearance.BackColor = Color.FromArgb(251, 184, 0);
            _PanelLeftSideDSGVO.Appearance.Options.UseBackColor = true;
            _PanelLeftSideDSGVO.BorderStyle = BorderStyles.NoBorder;
            _PanelLeftSideDSGVO.Dock = DockStyle.Left;
            _PanelLeftSideDSGVO.Location = new Point(0, 0);
            _PanelLeftSideDSGVO.Name = "_PanelLeftSideDSGVO";
            _PanelLeftSideDSGVO.Size = new Size(25, 406);
            _PanelLeftSideDSGVO.TabIndex = 57;
            // 
            // _PageMigrateData
            // 
            _PageMigrateData.AllowFinish = false;
            _PageMigrateData.Controls.Add(groupControl5);
            _PageMigrateData.Controls.Add(_PanelLeftSideMigrationData);
            _PageMigrateData.Name = "_PageMigrateData";
            _PageMigrateData.Size = new Size(868, 406);
            _PageMigrateData.Text = "          Daten aus dem bisherigen Kalender übernehmen";
            // 
            // groupControl5
            // 
            groupControl5.Appearance.BackColor = Color.White;
            groupControl5.Appearance.Options.UseBackColor = true;
            groupControl5.BorderStyle = BorderStyles.NoBorder;
            groupControl5.CaptionLocation = Locations.Top;
            groupControl5.Controls.Add(_LabelErrorInfoMigrate);
            groupControl5.Controls.Add(_LabelDescriptionMigrate);
            groupControl5.Controls.Add(_LabelAppmtCountCaption);
            groupControl5.Controls.Add(_CheckMigrateAppmts);
            groupControl5.Dock = DockStyle.Fill;
            groupControl5.Location = new Point(25, 0);
            groupControl5.Name = "groupControl5";
            groupControl5.Size = new Size(843, 406);
            groupControl5.TabIndex = 39;
            // 
            // _LabelErrorInfoMigrate
            // 
            _LabelErrorInfoMigrate.AllowHtmlString = true;
            _LabelErrorInfoMigrate.Appearance.FontSizeDelta = 1;
            _LabelErrorInfoMigrate.Appearance.FontStyleDelta = FontStyle.Italic;
            _LabelErrorInfoMigrate.Appearance.ForeColor = Color.FromArgb(192, 0, 0);
            _LabelErrorInfoMigrate.Appearance.Options.UseFont = true;
            _LabelErrorInfoMigrate.Appearance.Options.UseForeColor = true;
            _LabelErrorInfoMigrate.Appearance.Options.UseTextOptions = true;
            _LabelErrorInfoMigrate.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            _LabelErrorInfoMigrate.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelErrorInfoMigrate.AutoSizeMode = LabelAutoSizeMode.Vertical;
            _LabelErrorInfoMigrate.Dock = DockStyle.Bottom;
            _LabelErrorInfoMigrate.ImageAlignToText = ImageAlignToText.LeftCenter;
            _LabelErrorInfoMigrate.ImageOptions.Alignment = ContentAlignment.MiddleLeft;
            _LabelErrorInfoMigrate.ImageOptions.SvgImage = global::drametro.scheduler.desktop.Properties.Resources.msg_exclamation;
            _LabelErrorInfoMigrate.ImageOptions.SvgImageSize = new Size(32, 32);
            _LabelErrorInfoMigrate.IndentBetweenImageAndText = 6;
            _LabelErrorInfoMigrate.Location = new Point(0, 362);
            _LabelErrorInfoMigrate.Name = "_LabelErrorInfoMigrate";
            _LabelErrorInfoMigrate.Size = new Size(843, 44);
            _LabelErrorInfoMigrate.TabIndex = 64;
            _LabelErrorInfoMigrate.Text = "Error text";
            _LabelErrorInfoMigrate.Visible = false;
            // 
            // _LabelDescriptionMigrate
            // 
            _LabelDescriptionMigrate.AllowHtmlString = true;
            _LabelDescriptionMigrate.Appearance.FontSizeDelta = 1;
            _LabelDescriptionMigrate.Appearance.FontStyleDelta = FontStyle.Italic;
            _LabelDescriptionMigrate.Appearance.ForeColor = Color.FromArgb(44, 81, 160);
            _LabelDescriptionMigrate.Appearance.Options.UseFont = true;
            _LabelDescriptionMigrate.Appearance.Options.UseForeColor = true;
            _LabelDescriptionMigrate.Appearance.Options.UseTextOptions = true;
            _LabelDescriptionMigrate.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            _LabelDescriptionMigrate.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelDescriptionMigrate.AutoSizeMode = LabelAutoSizeMode.Vertical;
            _LabelDescriptionMigrate.Location = new Point(42, 3);
            _LabelDescriptionMigrate.Name = "_LabelDescriptionMigrate";
            _LabelDescriptionMigrate.Size = new Size(758, 18);
            _LabelDescriptionMigrate.TabIndex = 63;
            _LabelDescriptionMigrate.Text = "Die Termine des bisherigen Kalenders können übernommen werden.";
            // 
            // _LabelAppmtCountCaption
            // 
            _LabelAppmtCountCaption.AllowHtmlString = true;
            _LabelAppmtCountCaption.Appearance.FontSizeDelta = 1;
            _LabelAppmtCountCaption.Appearance.Options.UseFont = true;
            _LabelAppmtCountCaption.Location = new Point(42, 62);
            _LabelAppmtCountCaption.Name = "_LabelAppmtCountCaption";
            _LabelAppmtCountCaption.Size = new Size(356, 18);
            _LabelAppmtCountCaption.TabIndex = 52;
            _LabelAppmtCountCaption.Text = "Anzahl übernehmbarer Termine:   <color=#2C51A0><b>#APPMTCOUNT#</b></color>";
            // 
            // _CheckMigrateAppmts
            // 
            _CheckMigrateAppmts.EditValue = true;
            _CheckMigrateAppmts.Location = new Point(71, 112);
            _CheckMigrateAppmts.Name = "_CheckMigrateAppmts";
            _CheckMigrateAppmts.Properties.AllowFocused = false;
            _CheckMigrateAppmts.Properties.AllowMouseWheel = false;
            _CheckMigrateAppmts.Properties.Appearance.FontSizeDelta = 1;
            _CheckMigrateAppmts.Properties.Appearance.FontStyleDelta = FontStyle.Bold;
            _CheckMigrateAppmts.Properties.Appearance.ForeColor = Color.FromArgb(44, 81, 160);
            _CheckMigrateAppmts.Properties.Appearance.Options.UseFont = true;
            _CheckMigrateAppmts.Properties.Appearance.Options.UseForeColor = true;
            _CheckMigrateAppmts.Properties.BorderStyle = BorderStyles.NoBorder;
            _CheckMigrateAppmts.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem(true, "Meine Termine übernehmen"),
                new RadioGroupItem(false, "Meine Termine NICHT übernehmen")});
            _CheckMigrateAppmts.Size = new Size(327, 80);
            _CheckMigrateAppmts.TabIndex = 54;
            // 
            // _PanelLeftSideMigrationData
            // 
            _PanelLeftSideMigrationData.Appearance.BackColor = Color.White;
            _PanelLeftSideMigrationData.Appearance.Options.UseBackColor = true;
            _PanelLeftSideMigrationData.BorderStyle = BorderStyles.NoBorder;
            _PanelLeftSideMigrationData.Dock = DockStyle.Left;
            _PanelLeftSideMigrationData.Location = new Point(0, 0);
            _PanelLeftSideMigrationData.Name = "_PanelLeftSideMigrationData";
            _PanelLeftSideMigrationData.Size = new Size(25, 406);
            _PanelLeftSideMigrationData.TabIndex = 56;
            // 
            // _PageSummary
            // 
            _PageSummary.AllowFinish = false;
            _PageSummary.AllowNext = false;
            _PageSummary.Controls.Add(groupControl7);
            _PageSummary.Controls.Add(_PanelLeftSideSummary);
            _PageSummary.DescriptionText = "";
            _PageSummary.Name = "_PageSummary";
            _PageSummary.Size = new Size(868, 406);
            _PageSummary.Text = "          Zusammenfassung";
            // 
            // groupControl7
            // 
            groupControl7.Appearance.BackColor = Color.White;
            groupControl7.Appearance.Options.UseBackColor = true;
            groupControl7.BorderStyle = BorderStyles.NoBorder;
            groupControl7.CaptionLocation = Locations.Top;
            groupControl7.Controls.Add(_LabelDescriptionSummary);
            groupControl7.Controls.Add(_LabelExecuteCalendarCrypt);
            groupControl7.Controls.Add(_LabelExecuteCalendarName);
            groupControl7.Controls.Add(_LabelExecuteUserPwd);
            groupControl7.Controls.Add(_LabelExecuteUserName);
            groupControl7.Controls.Add(_LabelDSGVOandAppmt);
            groupControl7.Controls.Add(labelControl6);
            groupControl7.Controls.Add(labelControl8);
            groupControl7.Controls.Add(labelControl3);
            groupControl7.Controls.Add(labelControl5);
            groupControl7.Controls.Add(_BtnCopyCredentials);
            groupControl7.Controls.Add(_BtnPushExecute);
            groupControl7.Dock = DockStyle.Fill;
            groupControl7.Location = new Point(25, 0);
            groupControl7.Name = "groupControl7";
            groupControl7.Size = new Size(843, 406);
            groupControl7.TabIndex = 39;
            // 
            // _LabelDescriptionSummary
            // 
            _LabelDescriptionSummary.AllowHtmlString = true;
            _LabelDescriptionSummary.Appearance.FontSizeDelta = 1;
            _LabelDescriptionSummary.Appearance.FontStyleDelta = FontStyle.Italic;
            _LabelDescriptionSummary.Appearance.ForeColor = Color.FromArgb(44, 81, 160);
            _LabelDescriptionSummary.Appearance.Options.UseFont = true;
            _LabelDescriptionSummary.Appearance.Options.UseForeColor = true;
            _LabelDescriptionSummary.Appearance.Options.UseTextOptions = true;
            _LabelDescriptionSummary.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            _LabelDescriptionSummary.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelDescriptionSummary.AutoSizeMode = LabelAutoSizeMode.Vertical;
            _LabelDescriptionSummary.Location = new Point(42, 3);
            _LabelDescriptionSummary.Name = "_LabelDescriptionSummary";
            _LabelDescriptionSummary.Size = new Size(758, 36);
            _LabelDescriptionSummary.TabIndex = 64;
            _LabelDescriptionSummary.Text = "Alle nötigen Angaben sind vorhanden.\r\n<b>Dein Kalender kann erstellt werden.</b>";
            // 
            // _LabelExecuteCalendarCrypt
            // 
            _LabelExecuteCalendarCrypt.AllowHtmlString = true;
            _LabelExecuteCalendarCrypt.Appearance.FontSizeDelta = 1;
            _LabelExecuteCalendarCrypt.Appearance.FontStyleDelta = FontStyle.Bold;
            _LabelExecuteCalendarCrypt.Appearance.ForeColor = Color.FromArgb(44, 81, 160);
            _LabelExecuteCalendarCrypt.Appearance.Options.UseFont = true;
            _LabelExecuteCalendarCrypt.Appearance.Options.UseForeColor = true;
            _LabelExecuteCalendarCrypt.Appearance.Options.UseTextOptions = true;
            _LabelExecuteCalendarCrypt.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelExecuteCalendarCrypt.Location = new Point(260, 134);
            _LabelExecuteCalendarCrypt.Name = "_LabelExecuteCalendarCrypt";
            _LabelExecuteCalendarCrypt.Size = new Size(157, 18);
            _LabelExecuteCalendarCrypt.TabIndex = 62;
            _LabelExecuteCalendarCrypt.Text = "<color=#2C51A0><b>#CALENDARCRYPT#</b></color>";
            // 
            // _LabelExecuteCalendarName
            // 
            _LabelExecuteCalendarName.AllowHtmlString = true;
            _LabelExecuteCalendarName.Appearance.FontSizeDelta = 1;
            _LabelExecuteCalendarName.Appearance.FontStyleDelta = FontStyle.Bold;
            _LabelExecuteCalendarName.Appearance.ForeColor = Color.FromArgb(44, 81, 160);
            _LabelExecuteCalendarName.Appearance.Options.UseFont = true;
            _LabelExecuteCalendarName.Appearance.Options.UseForeColor = true;
            _LabelExecuteCalendarName.Appearance.Options.UseTextOptions = true;
            _LabelExecuteCalendarName.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelExecuteCalendarName.Location = new Point(260, 110);
            _LabelExecuteCalendarName.Name = "_LabelExecuteCalendarName";
            _LabelExecuteCalendarName.Size = new Size(150, 18);
            _LabelExecuteCalendarName.TabIndex = 62;
            _LabelExecuteCalendarName.Text = "<color=#2C51A0><b>#CALENDARNAME#</b></color>";
            // 
            // _LabelExecuteUserPwd
            // 
            _LabelExecuteUserPwd.AllowHtmlString = true;
            _LabelExecuteUserPwd.Appearance.FontSizeDelta = 1;
            _LabelExecuteUserPwd.Appearance.FontStyleDelta = FontStyle.Bold;
            _LabelExecuteUserPwd.Appearance.ForeColor = Color.FromArgb(44, 81, 160);
            _LabelExecuteUserPwd.Appearance.Options.UseFont = true;
            _LabelExecuteUserPwd.Appearance.Options.UseForeColor = true;
            _LabelExecuteUserPwd.Appearance.Options.UseTextOptions = true;
            _LabelExecuteUserPwd.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelExecuteUserPwd.Location = new Point(260, 86);
            _LabelExecuteUserPwd.Name = "_LabelExecuteUserPwd";
            _LabelExecuteUserPwd.Size = new Size(101, 18);
            _LabelExecuteUserPwd.TabIndex = 62;
            _LabelExecuteUserPwd.Text = "<color=#2C51A0><b>#USERPWD#</b></color>";
            // 
            // _LabelExecuteUserName
            // 
            _LabelExecuteUserName.AllowHtmlString = true;
            _LabelExecuteUserName.Appearance.FontSizeDelta = 1;
            _LabelExecuteUserName.Appearance.FontStyleDelta = FontStyle.Bold;
            _LabelExecuteUserName.Appearance.ForeColor = Color.FromArgb(44, 81, 160);
            _LabelExecuteUserName.Appearance.Options.UseFont = true;
            _LabelExecuteUserName.Appearance.Options.UseForeColor = true;
            _LabelExecuteUserName.Appearance.Options.UseTextOptions = true;
            _LabelExecuteUserName.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelExecuteUserName.Location = new Point(260, 62);
            _LabelExecuteUserName.Name = "_LabelExecuteUserName";
            _LabelExecuteUserName.Size = new Size(109, 18);
            _LabelExecuteUserName.TabIndex = 62;
            _LabelExecuteUserName.Text = "<color=#2C51A0><b>#USERNAME#</b></color>";
            // 
            // _LabelDSGVOandAppmt
            // 
            _LabelDSGVOandAppmt.AllowHtmlString = true;
            _LabelDSGVOandAppmt.Appearance.FontSizeDelta = 1;
            _LabelDSGVOandAppmt.Appearance.Options.UseFont = true;
            _LabelDSGVOandAppmt.Appearance.Options.UseTextOptions = true;
            _LabelDSGVOandAppmt.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelDSGVOandAppmt.Location = new Point(42, 182);
            _LabelDSGVOandAppmt.Name = "_LabelDSGVOandAppmt";
            _LabelDSGVOandAppmt.Size = new Size(527, 90);
            _LabelDSGVOandAppmt.TabIndex = 61;
            _LabelDSGVOandAppmt.Text = resources.GetString("_LabelDSGVOandAppmt.Text");
            // 
            // labelControl6
            // 
            labelControl6.Appearance.FontSizeDelta = 1;
            labelControl6.Appearance.FontStyleDelta = FontStyle.Bold;
            labelControl6.Appearance.Options.UseFont = true;
            labelControl6.Location = new Point(42, 134);
            labelControl6.Name = "labelControl6";
            labelControl6.Size = new Size(199, 18);
            labelControl6.TabIndex = 59;
            labelControl6.Text = "Verschlüsselungspasswort";
            // 
            // labelControl8
            // 
            labelControl8.Appearance.FontSizeDelta = 1;
            labelControl8.Appearance.FontStyleDelta = FontStyle.Bold;
            labelControl8.Appearance.Options.UseFont = true;
            labelControl8.Location = new Point(42, 110);
            labelControl8.Name = "labelControl8";
            labelControl8.Size = new Size(107, 18);
            labelControl8.TabIndex = 60;
            labelControl8.Text = "Kalendername";
            // 
            // labelControl3
            // 
            labelControl3.Appearance.FontSizeDelta = 1;
            labelControl3.Appearance.FontStyleDelta = FontStyle.Bold;
            labelControl3.Appearance.Options.UseFont = true;
            labelControl3.Location = new Point(42, 86);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new Size(136, 18);
            labelControl3.TabIndex = 57;
            labelControl3.Text = "Benutzerpasswort";
            // 
            // labelControl5
            // 
            labelControl5.Appearance.FontSizeDelta = 1;
            labelControl5.Appearance.FontStyleDelta = FontStyle.Bold;
            labelControl5.Appearance.Options.UseFont = true;
            labelControl5.Location = new Point(42, 62);
            labelControl5.Name = "labelControl5";
            labelControl5.Size = new Size(107, 18);
            labelControl5.TabIndex = 58;
            labelControl5.Text = "Benutzername";
            // 
            // _BtnCopyCredentials
            // 
            _BtnCopyCredentials.AllowFocus = false;
            _BtnCopyCredentials.AllowHtmlDraw = DefaultBoolean.True;
            _BtnCopyCredentials.Appearance.FontSizeDelta = 1;
            _BtnCopyCredentials.Appearance.Options.UseFont = true;
            _BtnCopyCredentials.Appearance.Options.UseTextOptions = true;
            _BtnCopyCredentials.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _BtnCopyCredentials.Location = new Point(534, 103);
            _BtnCopyCredentials.Name = "_BtnCopyCredentials";
            _BtnCopyCredentials.Size = new Size(282, 49);
            _BtnCopyCredentials.TabIndex = 56;
            _BtnCopyCredentials.Text = "<b>Kalender Zugangsdaten</b>\r\nin die Zwischenablage kopieren";
            _BtnCopyCredentials.Click += new EventHandler(pClipCredentials);
            // 
            // _BtnPushExecute
            // 
            _BtnPushExecute.AllowFocus = false;
            _BtnPushExecute.AllowHtmlDraw = DefaultBoolean.True;
            _BtnPushExecute.Appearance.FontSizeDelta = 1;
            _BtnPushExecute.Appearance.ForeColor = Color.FromArgb(44, 81, 160);
            _BtnPushExecute.Appearance.Options.UseFont = true;
            _BtnPushExecute.Appearance.Options.UseForeColor = true;
            _BtnPushExecute.Location = new Point(534, 288);
            _BtnPushExecute.Name = "_BtnPushExecute";
            _BtnPushExecute.Size = new Size(282, 49);
            _BtnPushExecute.TabIndex = 56;
            _BtnPushExecute.Text = "<b>Kalender erstellen >></b>";
            _BtnPushExecute.Click += new EventHandler(pBtnPushExecute);
            // 
            // _PanelLeftSideSummary
            // 
            _PanelLeftSideSummary.Appearance.BackColor = Color.FromArgb(44, 81, 160);
            _PanelLeftSideSummary.Appearance.Options.UseBackColor = true;
            _PanelLeftSideSummary.BorderStyle = BorderStyles.NoBorder;
            _PanelLeftSideSummary.Dock = DockStyle.Left;
            _PanelLeftSideSummary.Location = new Point(0, 0);
            _PanelLeftSideSummary.Name = "_PanelLeftSideSummary";
            _PanelLeftSideSummary.Size = new Size(25, 406);
            _PanelLeftSideSummary.TabIndex = 57;
            // 
            // _PageExecute
            // 
            _PageExecute.AllowFinish = false;
            _PageExecute.AllowNext = false;
            _PageExecute.Controls.Add(_GroupControlPageExecute);
            _PageExecute.Controls.Add(_PanelLeftSideExecute);
            _PageExecute.DescriptionText = "";
            _PageExecute.Name = "_PageExecute";
            _PageExecute.Size = new Size(868, 406);
            _PageExecute.Text = "          Durchführung";
            // 
            // _GroupControlPageExecute
            // 
            _GroupControlPageExecute.Appearance.BackColor = Color.White;
            _GroupControlPageExecute.Appearance.Options.UseBackColor = true;
            _GroupControlPageExecute.BorderStyle = BorderStyles.NoBorder;
            _GroupControlPageExecute.CaptionLocation = Locations.Top;
            _GroupControlPageExecute.Controls.Add(_LabelDescriptionExecute);
            _GroupControlPageExecute.Controls.Add(_TextPrintCode);
            _GroupControlPageExecute.Controls.Add(labelControl9);
            _GroupControlPageExecute.Controls.Add(labelControl4);
            _GroupControlPageExecute.Controls.Add(_CheckZeroKnowledge);
            _GroupControlPageExecute.Controls.Add(_BtnPrintCrededials);
            _GroupControlPageExecute.Controls.Add(_BtnExecute);
            _GroupControlPageExecute.Dock = DockStyle.Fill;
            _GroupControlPageExecute.Location = new Point(25, 0);
            _GroupControlPageExecute.Name = "_GroupControlPageExecute";
            _GroupControlPageExecute.Size = new Size(843, 406);
            _GroupControlPageExecute.TabIndex = 39;
            // 
            // _LabelDescriptionExecute
            // 
            _LabelDescriptionExecute.AllowHtmlString = true;
            _LabelDescriptionExecute.Appearance.FontSizeDelta = 1;
            _LabelDescriptionExecute.Appearance.Options.UseFont = true;
            _LabelDescriptionExecute.Appearance.Options.UseTextOptions = true;
            _LabelDescriptionExecute.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _LabelDescriptionExecute.Location = new Point(41, 18);
            _LabelDescriptionExecute.Name = "_LabelDescriptionExecute";
            _LabelDescriptionExecute.Size = new Size(707, 54);
            _LabelDescriptionExecute.TabIndex = 66;
            _LabelDescriptionExecute.Text = resources.GetString("_LabelDescriptionExecute.Text");
            // 
            // _TextPrintCode
            // 
            _TextPrintCode.EditValue = " ";
            _TextPrintCode.Location = new Point(89, 204);
            _TextPrintCode.Name = "_TextPrintCode";
            _TextPrintCode.Properties.Appearance.BorderColor = Color.Gray;
            _TextPrintCode.Properties.Appearance.FontSizeDelta = 1;
            _TextPrintCode.Properties.Appearance.Options.UseBorderColor = true;
            _TextPrintCode.Properties.Appearance.Options.UseFont = true;
            _TextPrintCode.Properties.AppearanceFocused.BorderColor = Color.FromArgb(0, 0, 192);
            _TextPrintCode.Properties.AppearanceFocused.Options.UseBorderColor = true;
            _TextPrintCode.Properties.BorderStyle = BorderStyles.Simple;
            _TextPrintCode.Size = new Size(283, 24);
            _TextPrintCode.TabIndex = 64;
            // 
            // labelControl9
            // 
            labelControl9.Appearance.FontSizeDelta = 1;
            labelControl9.Appearance.FontStyleDelta = FontStyle.Bold;
            labelControl9.Appearance.Options.UseFont = true;
            labelControl9.Location = new Point(65, 109);
            labelControl9.Name = "labelControl9";
            labelControl9.Size = new Size(298, 18);
            labelControl9.TabIndex = 65;
            labelControl9.Text = "1. Drucke jetzt deine Zugangsdaten aus:";
            // 
            // labelControl4
            // 
            labelControl4.Appearance.FontSizeDelta = 1;
            labelControl4.Appearance.FontStyleDelta = FontStyle.Bold;
            labelControl4.Appearance.Options.UseFont = true;
            labelControl4.Location = new Point(65, 180);
            labelControl4.Name = "labelControl4";
            labelControl4.Size = new Size(476, 18);
            labelControl4.TabIndex = 65;
            labelControl4.Text = "2. Auf dem Ausdruck befindet sich ein Code. Bitte hier eingeben:";
            // 
            // _CheckZeroKnowledge
            // 
            _CheckZeroKnowledge.Location = new Point(65, 252);
            _CheckZeroKnowledge.Name = "_CheckZeroKnowledge";
            _CheckZeroKnowledge.Properties.AllowHtmlDraw = DefaultBoolean.True;
            _CheckZeroKnowledge.Properties.Appearance.FontSizeDelta = 1;
            _CheckZeroKnowledge.Properties.Appearance.ForeColor = Color.Red;
            _CheckZeroKnowledge.Properties.Appearance.Options.UseFont = true;
            _CheckZeroKnowledge.Properties.Appearance.Options.UseForeColor = true;
            _CheckZeroKnowledge.Properties.Appearance.Options.UseTextOptions = true;
            _CheckZeroKnowledge.Properties.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            _CheckZeroKnowledge.Properties.AutoWidth = true;
            _CheckZeroKnowledge.Properties.Caption = "<b>Es ist mir bewusst, dass ein Verlust des Kalender-Passwortes einen Verlust der Daten bedeutet.</b>";
            _CheckZeroKnowledge.Size = new Size(737, 22);
            _CheckZeroKnowledge.TabIndex = 63;
            // 
            // _BtnPrintCrededials
            // 
            _BtnPrintCrededials.AllowFocus = false;
            _BtnPrintCrededials.AllowHtmlDraw = DefaultBoolean.True;
            _BtnPrintCrededials.Appearance.FontSizeDelta = 1;
            _BtnPrintCrededials.Appearance.ForeColor = Color.FromArgb(44, 81, 160);
            _BtnPrintCrededials.Appearance.Options.UseFont = true;
            _BtnPrintCrededials.Appearance.Options.UseForeColor = true;
            _BtnPrintCrededials.Location = new Point(89, 133);
            _BtnPrintCrededials.Name = "_BtnPrintCrededials";
            _BtnPrintCrededials.Size = new Size(282, 30);
            _BtnPrintCrededials.TabIndex = 57;
            _BtnPrintCrededials.Text = "<b>Zugangsdaten ausdrucken</b>";
            _BtnPrintCrededials.Click += new EventHandler(pPrintCrededials);
            // 
            // _BtnExecute
            // 
            _BtnExecute.AllowFocus = false;
            _BtnExecute.AllowHtmlDraw = DefaultBoolean.True;
            _BtnExecute.Appearance.FontSizeDelta = 1;
            _BtnExecute.Appearance.ForeColor = Color.FromArgb(44, 81, 160);
            _BtnExecute.Appearance.Options.UseFont = true;
            _BtnExecute.Appearance.Options.UseForeColor = true;
            _BtnExecute.Enabled = false;
            _BtnExecute.Location = new Point(84, 280);
            _BtnExecute.Name = "_BtnExecute";
            _BtnExecute.Size = new Size(282, 49);
            _BtnExecute.TabIndex = 57;
            _BtnExecute.Text = "<b>Kalender erstellen</b>";
            _BtnExecute.Click += new EventHandler(pBtnExecute);
            // 
            // _PanelLeftSideExecute
            // 
            _PanelLeftSideExecute.Appearance.BackColor = Color.FromArgb(44, 81, 160);
            _PanelLeftSideExecute.Appearance.Options.UseBackColor = true;
            _PanelLeftSideExecute.BorderStyle = BorderStyles.NoBorder;
            _PanelLeftSideExecute.Dock = DockStyle.Left;
            _PanelLeftSideExecute.Location = new Point(0, 0);
            _PanelLeftSideExecute.Name = "_PanelLeftSideExecute";
            _PanelLeftSideExecute.Size = new Size(25, 406);
            _PanelLeftSideExecute.TabIndex = 57;
            // 
            // FRMWizardInitializeCalendar
            // 
            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(919, 617);
            Controls.Add(_WizardNewCalendar);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            IconOptions.SvgImage = (SvgImage)resources.GetObject("FRMWizardInitializeCalendar.IconOptions.SvgImage");
            LookAndFeel.SkinName = "Office 2019 Colorful";
            LookAndFeel.UseDefaultLookAndFeel = false;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FRMWizardInitializeCalendar";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Online Kalender Verwaltung";
            FormClosing += new FormClosingEventHandler(pWizardCancelClick);
            ((ISupportInitialize)_WizardNewCalendar).EndInit();
            _WizardNewCalendar.ResumeLayout(false);
            ((ISupportInitialize)_GALVEFENBanner).EndInit();
            _PageWelcome.ResumeLayout(false);
            _PageWelcome.PerformLayout();
            ((ISupportInitialize)panelControl2).EndInit();
            _PageComplete.ResumeLayout(false);
            _PageComplete.PerformLayout();
            ((ISupportInitialize)panelControl1).EndInit();
            _PageNewUser.ResumeLayout(false);
            ((ISupportInitialize)groupControl2).EndInit();
            groupControl2.ResumeLayout(false);
            groupControl2.PerformLayout();
            ((ISupportInitialize)_TextUserPwd2.Properties).EndInit();
            ((ISupportInitialize)_TextUserPwd.Properties).EndInit();
            ((ISupportInitialize)_TextUserName.Properties).EndInit();
            ((ISupportInitialize)_PanelLeftSideNewUser).EndInit();
            _PageNewCalendar.ResumeLayout(false);
            ((ISupportInitialize)groupControl3).EndInit();
            groupControl3.ResumeLayout(false);
            groupControl3.PerformLayout();
            ((ISupportInitialize)_TextCalendarPwd2.Properties).EndInit();
            ((ISupportInitialize)_TextCalendarPwd.Properties).EndInit();
            ((ISupportInitialize)_TextCalendarName.Properties).EndInit();
            ((ISupportInitialize)_PanelLeftSideNewCalendar).EndInit();
            _PageJoinCalendar.ResumeLayout(false);
            ((ISupportInitialize)groupControlFONContainer).EndInit();
            groupControlFONContainer.ResumeLayout(false);
            groupControlFONContainer.PerformLayout();
            ((ISupportInitialize)_PanelLeftSideJoinCalendar).EndInit();
            _PageDSGVO.ResumeLayout(false);
            ((ISupportInitialize)groupControl6).EndInit();
            groupControl6.ResumeLayout(false);
            groupControl6.PerformLayout();
            ((ISupportInitialize)_CheckDSGVO.Properties).EndInit();
            ((ISupportInitialize)_PanelLeftSideDSGVO).EndInit();
            _PageMigrateData.ResumeLayout(false);
            ((ISupportInitialize)groupControl5).EndInit();
            groupControl5.ResumeLayout(false);
            groupControl5.PerformLayout();
            ((ISupportInitialize)_CheckMigrateAppmts.Properties).EndInit();
            ((ISupportInitialize)_PanelLeftSideMigrationData).EndInit();
            _PageSummary.ResumeLayout(false);
            ((ISupportInitialize)groupControl7).EndInit();
            groupControl7.ResumeLayout(false);
            groupControl7.PerformLayout();
            ((ISupportInitialize)_PanelLeftSideSummary).EndInit();
            _PageExecute.ResumeLayout(false);
            ((ISupportInitialize)_GroupControlPageExecute).EndInit();
            _GroupControlPageExecute.ResumeLayout(false);
            _GroupControlPageExecute.PerformLayout();
            ((ISupportInitialize)_TextPrintCode.Properties).EndInit();
            ((ISupportInitialize)_CheckZeroKnowledge.Properties).EndInit();
            ((ISupportInitialize)_PanelLeftSideExecute).EndInit();
            ResumeLayout(false);
        }
    }
}

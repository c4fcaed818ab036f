/*
 * Opens a desktop session in a fixed order: it connects to the Access main database with the given
 * path and password, loads the logged-in user's calendars through the calendar initializer,
 * chooses one calendar, connects the local cache for that calendar's Guid and then publishes a new
 * LCSession as the current session. Each step must succeed before the next runs, and
 * EstablishLocalConnections reports a failed step as false.
 */
using drametro.scheduler ;

using System ;
using System.Windows.Forms ;

namespace drametro.scheduler.desktop {
  internal class StartMinister {

    /// <summary>
    /// The default therapist number of -1 makes EstablishLocalConnections return false before any
    /// connection is attempted.
    /// </summary>
    public StartMinister ( String dbPath , String dbPwd , Int32 therapistNr = -1 ) {
      _TherapistNr = therapistNr ;
      _DbJetPwd = dbPwd ;
      _DbPath = dbPath ;
    }

    private String _DbPath { get ; set ; }
    private String _DbJetPwd { get ; set ; }
    private Int32 _TherapistNr { get ; set ; }

    internal Boolean EstablishLocalConnections () {

      if ( _TherapistNr < 0 ) return false ;

      if ( !pEstablishMainDBConnection ( _DbPath , _DbJetPwd ) ) return false ;

      // Without a calendar the initializer runs the setup or throws with the reason.
      AccessUser mainDBUserData = new AccessCalendarInitializer ( _TherapistNr ).LoggedInMainDBUser ;
      if ( mainDBUserData == null ) return false ;
      CalendarDRAMETROUsers mainDBCalendars = mainDBUserData.CalendarUsers ;

      Guid calendarsGuid = mainDBCalendars.LastUsedCalendar ;
      // The last used calendar wins; without one, a user with exactly one calendar gets it, while
      // zero or two or more calendars give false.
      if ( calendarsGuid == Guid.Empty ) {
        if ( mainDBCalendars.Count == 1 )
          calendarsGuid = mainDBCalendars [ 0 ].DBGuid ;
        else return false ;
      }

      if ( !pEstablishLocalCacheConnection ( calendarsGuid ) ) return false ;

      // The session wraps the calendar entry whose Guid the local cache was just connected with.
      LCSession.CurrentSession = new LCSession ( mainDBCalendars.Find ( c => c.DBGuid == calendarsGuid ) ) ;

      return true ;
    }

    private void injectPat () {
      LCPatient pat = new LCPatient ( LCDBConnection.GlobalSession ) { FirstName = "Eins" , LastName = "Patient" , Email = "eins@mail.example" , Phone = "01/45654" , CreatorTherapistGuid = new Guid ( "{ddd00000-2222-0000-0000-000000000000}" ) } ;

      LCDBConnection.GlobalSession.CommitChanges () ;

      pat = new LCPatient ( LCDBConnection.GlobalSession ) { FirstName = "Zwei" , LastName = "Patientin" , Email = "zwei@mail.example" , Phone = "01/45654" , CreatorTherapistGuid = new Guid ( "{ddd00000-2222-0000-0000-000000000000}" ) } ;

      LCDBConnection.GlobalSession.CommitChanges () ;

      pat = new LCPatient ( LCDBConnection.GlobalSession ) { FirstName = "Bella" , LastName = "Donna" , Email = "bella@donna.venus" , Phone = "01/6666666" , CreatorTherapistGuid = new Guid ( "{ddd00000-1111-0000-0000-000000000000}" ) } ;

      LCDBConnection.GlobalSession.CommitChanges () ;
    }

    /// <summary>
    /// Success is read from the connection's open state after the connect call.
    /// </summary>
    private Boolean pEstablishMainDBConnection ( String mdbPath , String mdbPwd ) {
      AccessConnection.ConnectAndOpenDataBase ( mdbPath , mdbPwd ) ;

      return AccessConnection.IsConnectedAndOpen ;
    }

    /// <summary>
    /// Success is read from the cache connection state after the connect call.
    /// </summary>
    private Boolean pEstablishLocalCacheConnection ( Guid calendarGuid ) {
      LCDBConnection.Connect ( calendarGuid ) ;

      return LCDBConnection.IsConnected ;
    }
  }
}

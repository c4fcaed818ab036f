/*
 * Routes exceptions to a shared publisher and defines a base exception type that carries extra
 * name/value details. One instance, created on first use of Logger, holds the ErrorFile that the
 * XML publisher reads; Write passes each exception to ExceptionManager.Publish with no extra
 * settings.
 */
using System;
using System.Collections.Specialized;
using emab = cyrivo.emab;
using cyrivo.fso;

namespace cyrivo.app {
  //Implementing the Singleton pattern the simplest way,
  //using a static initializer => threadsafe
  public sealed class CYRIVOExceptions {
    #region Singleton
    class Nested {
      internal static readonly CYRIVOExceptions _Instance = new CYRIVOExceptions();
    }

    private CYRIVOExceptions() { }

    public static CYRIVOExceptions Logger => Nested._Instance;
    #endregion

    public File ErrorFile { get; set; }

    #region Public methods

    public void Write( Exception ex ) {
      emab.ExceptionManager.Publish(ex, null);
    }

    #endregion
  }

  public abstract class CYRIVOException : Exception {

    NameValueCollection _AdditionalInformation = new NameValueCollection();

    public CYRIVOException( String message ) : base(message) {}
    /// <summary>
    /// Reuses the inner exception's message; a null inner exception throws NullReferenceException
    /// here before the base constructor runs.
    /// </summary>
    public CYRIVOException( Exception innerException) : this(innerException.Message, innerException) {}
    public CYRIVOException( String message, Exception innerException) : base(message, innerException) { }

    public NameValueCollection AdditionalInformation => _AdditionalInformation;
  }
}

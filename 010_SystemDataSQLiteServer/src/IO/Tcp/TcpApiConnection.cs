/*
 * Handles one client connection to the server. Open resolves the host, connects within a timeout,
 * exchanges handshakes as framed TcpMessages, then wraps the stream in TLS if the server asks for
 * it. Execute sends one encoded request and reads frames until one carries the request's ID. A
 * transport failure in Open or Execute closes the connection, so the caller must call Open again.
 * Dispose closes the connection, and any later use throws ObjectDisposedException.
 */
namespace System.Data.SQLiteServer.IO.Tcp
{
  using System;
  using System.Data.SQLiteServer.IO.Streams;
  using System.Diagnostics;
  using System.IO;
  using System.Linq;
  using System.Net;
  using System.Net.Security;
  using System.Net.Sockets;
  using System.Security.Authentication;
  using System.Security.Cryptography.X509Certificates;

  internal class TcpApiConnection : IDisposable
  {
    /// <summary>
    /// Sent as the first field of the client handshake.
    /// </summary>
    private const int HANDSHAKE_VERSION = 0;

    private bool _isDisposed;
    private TcpClient _tcpClient;
    /// <summary>
    /// Holds the network stream at first, then the SslStream wrapped around it when the server asks
    /// for encryption; all message I/O goes through this field.
    /// </summary>
    private Stream _stream;
    private bool _useSslStream;
    private string _serverVersion = string.Empty;

    private void CheckDisposed()
    {
      if (_isDisposed)
      {
        throw new ObjectDisposedException(GetType().FullName);
      }
    }

    private void CheckConnected()
    {
      if (!IsConnected)
      {
        var message = string.Format("Failed to verify TCP connection status. The connection {0} isn't open.", this);
        throw new InvalidOperationException(message);
      }
    }

    /// <summary>
    /// Close runs only on the explicit Dispose path; the finalizer passes false and just sets the
    /// flag. The flag is set after Close so that Close's own CheckDisposed passes.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (_isDisposed)
      {
        return;
      }

      if (disposing)
      {
        Close();
      }

      _isDisposed = true;
    }

    /// <summary>
    /// Uses the first IPv4 address DNS returns and falls back to IPv6. It throws SocketException
    /// when neither is usable, which Open wraps as IOException.
    /// </summary>
    private static IPAddress GetServerAddress(string server)
    {
      var ipAddresses = Dns.GetHostAddresses(server);
      IPAddress ipAddress = null;

      if (Socket.OSSupportsIPv4)
      {
        ipAddress = ipAddresses.FirstOrDefault(ipv4Address => ipv4Address.AddressFamily == AddressFamily.InterNetwork);
      }

      if ((ipAddress == null) && Socket.OSSupportsIPv6)
      {
        ipAddress = ipAddresses.FirstOrDefault(ipv6Address => ipv6Address.AddressFamily == AddressFamily.InterNetworkV6);
      }

      if (ipAddress == null)
      {
        throw new SocketException();
      }

      return ipAddress;
    }

    /// <summary>
    /// NoDelay sends small frames at once. The same timeout bounds the connect wait and the socket
    /// reads and writes during the handshakes; Execute later replaces the socket timeouts with each
    /// call's own.
    /// </summary>
    private void ConnectToServer(IPAddress address, int port, int timeout)
    {
      _tcpClient = new TcpClient();

      // -----------------------------------------------------
      _tcpClient.NoDelay = true;
      _tcpClient.SendTimeout = timeout;
      _tcpClient.ReceiveTimeout = timeout;

      var connectTask = _tcpClient.ConnectAsync(address, port);
      // Wait returns false once timeout milliseconds pass. The connect attempt is not cancelled,
      // but Open's catch closes the client.
      if (!connectTask.Wait(timeout) || !_tcpClient.Connected)
      {
        throw new SocketException();
      }

      // -----------------------------------------------------
      _stream = _tcpClient.GetStream();
    }

    /// <summary>
    /// The payload is a big-endian ushort handshake version followed by SQLiteServerLicense.Key,
    /// framed as a single TcpMessage.
    /// </summary>
    private void SendClientHandshake()
    {
      using (var memoryStream = new MemoryStream())
      {
        using (var writer = new ExtBinaryWriter(memoryStream, Streams.ByteOrder.BigEndian))
        {
          writer.Write((ushort)HANDSHAKE_VERSION);
          writer.Write(SQLiteServerLicense.Key);
        }

        var message = new TcpMessage(memoryStream.ToArray());
        message.WriteTo(_stream);
      }
    }

    /// <summary>
    /// The reply holds three big-endian Int32 values joined with dots, so 1, 2, 3 gives "1.2.3". It
    /// is followed by one byte, and any nonzero value asks for TLS.
    /// </summary>
    private void ReadServerHandshake()
    {
      using (var memoryStream = new MemoryStream(TcpMessage.ReadFrom(_stream).Data))
      {
        using (var reader = new ExtBinaryReader(memoryStream, Streams.ByteOrder.BigEndian))
        {
          _serverVersion = string.Format("{0}.{1}.{2}", reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
          _useSslStream = reader.ReadByte() != 0;
        }
      }
    }

    /// <summary>
    /// Authenticates using the server name, so the certificate must match that name and pass
    /// ValidateRemoteCertificate. A timeout or an unencrypted result throws
    /// AuthenticationException.
    /// </summary>
    private static SslStream EncryptStream(Stream stream, string server, int timeout)
    {
      var serverCertValidationCallback = new RemoteCertificateValidationCallback(ValidateRemoteCertificate);
      var sslStream = new SslStream(stream, false, serverCertValidationCallback);

      var authenticateTask = sslStream.AuthenticateAsClientAsync(server);
      if (!authenticateTask.Wait(timeout) || !sslStream.IsEncrypted)
      {
        throw new AuthenticationException();
      }

      return sslStream;
    }

    private static bool ValidateRemoteCertificate(
      object sender,
      X509Certificate certificate,
      X509Chain chain,
      SslPolicyErrors errors)
    {
      // Accepts a certificate only when there are no policy errors.
      return errors == SslPolicyErrors.None;
    }

    /// <summary>
    /// Walks the InnerException chain, because a timeout can arrive wrapped in outer exceptions.
    /// </summary>
    private static bool IsTimeoutException(Exception ex)
    {
      while (ex != null)
      {
        if (ex is TimeoutException)
        {
          return true;
        }

        if ((ex is SocketException) && (((SocketException)ex).SocketErrorCode == SocketError.TimedOut))
        {
          return true;
        }

        ex = ex.InnerException;
      }

      return false;
    }

    ~TcpApiConnection()
    {
      Dispose(false);
    }

    public void Dispose()
    {
      Dispose(true);
    }

    public bool IsConnected
    {
      get { CheckDisposed(); return (_tcpClient != null) && _tcpClient.Connected; }
    }

    public bool IsEncrypted
    {
      // Throws InvalidOperationException when not connected instead of returning false.
      get { CheckDisposed(); CheckConnected(); return (_stream is SslStream) && ((SslStream)_stream).IsEncrypted; }
    }

    public string ServerVersion
    {
      get { CheckDisposed(); CheckConnected(); return _serverVersion; }
    }

    public override string ToString()
    {
      CheckDisposed();

      if (IsConnected)
      {
        return string.Format("{0} <-> {1}", _tcpClient.Client.LocalEndPoint.ToString(), _tcpClient.Client.RemoteEndPoint.ToString());
      }

      return base.ToString();
    }

    /// <summary>
    /// The steps run in a fixed order: resolve, connect, send the handshake, read the handshake,
    /// then TLS if requested, so the handshakes travel unencrypted. timeout must be positive
    /// because it feeds both Wait and the socket timeouts.
    /// </summary>
    public void Open(string server, int port, int timeout)
    {
      CheckDisposed();

      if (IsConnected)
      {
        var message = string.Format("Failed to open connection to {0}:{1}. A connection is already open.", server, port);
        throw new InvalidOperationException(message);
      }

      if (timeout <= 0)
      {
        var message = string.Format("Failed to open connection to {0}:{1}. The given timeout is invalid.", server, port);
        throw new ArgumentException(message);
      }

      // Clears leftover objects from a dropped connection, whose TcpClient reports not connected
      // but still exists.
      Close(); // Just to be safe.

      IPAddress address = null;

      try
      {
        address = GetServerAddress(server);
      }
      catch (Exception ex)
      {
        var message = string.Format("Failed to open connection to {0}:{1}. Failed to resolve host name.", server, port);
        throw new IOException(message, ex);
      }

      try
      {
        ConnectToServer(address, port, timeout);
        SendClientHandshake();
        ReadServerHandshake();
      }
      catch (Exception ex)
      {
        // Closes before rethrowing so a half-open socket or stream is not left behind.
        Close();

        var message = string.Format("Failed to open connection to {0}:{1}. Make sure the server is running, " +
          "connected to the network and not blocked by a firewall.", server, port);
        throw new IOException(message, ex);
      }

      // -----------------------------------------------------
      if (_useSslStream)
      {
        try
        {
          _stream = EncryptStream(_stream, server, timeout);
        }
        catch (Exception ex)
        {
          Close();

          var message = string.Format("Failed to open connection to {0}:{1}. Failed to establish encrypted TCP connection.", server, port);
          throw new IOException(message, ex);
        }
      }
    }

    public void Close()
    {
      CheckDisposed();

      if (_stream != null)
      {
        _stream.Close();
        _stream = null;
      }

      if (_tcpClient != null)
      {
        _tcpClient.Close();
        _tcpClient = null;
      }

      _serverVersion = string.Empty;
    }

    /// <summary>
    /// Applies the call's timeout to the socket, where -1 means no limit. A timeout anywhere in the
    /// exception chain becomes TimeoutException and any other transport error becomes IOException,
    /// and the connection is closed in both cases. A failure reported by the server throws
    /// IOException but leaves the connection open.
    /// </summary>
    public TcpApiCallResult Execute(TcpApiCall apiCall)
    {
      CheckDisposed();
      CheckConnected();

      // -----------------------------------------------------
      var stopwatch = new Stopwatch();
      stopwatch.Start();

      _tcpClient.SendTimeout = apiCall.Timeout;
      _tcpClient.ReceiveTimeout = apiCall.Timeout;

      // -----------------------------------------------------
      TcpMessage response = null;

      try
      {
        var request = new TcpMessage(apiCall.RequestBlock.Encode());
        request.WriteTo(_stream);

        // Frames whose ID differs from the request's are read and dropped.
        do
        {
          response = TcpMessage.ReadFrom(_stream);
        } while (response.Id != request.Id);
      }
      catch (Exception ex)
      {
        // The message is built before Close because ToString shows the endpoints only while
        // connected.
        var message = string.Format("Failed to send or receive data on TCP connection {0}. Details: {1}", this,
          IsTimeoutException(ex) ? "Timeout error." : ex.Message);

        Close();

        if (IsTimeoutException(ex))
        {
          throw new TimeoutException(message, ex);
        }

        throw new IOException(message, ex);
      }

      // -----------------------------------------------------
      var apiCallResult = new TcpApiCallResult(response.Data, (int)stopwatch.ElapsedMilliseconds);

      if (!apiCallResult.Success)
      {
        var message = string.Format("Failed to execute API call on TCP connection {0}. Details: {1}", this, apiCallResult.Message);
        throw new IOException(message);
      }

      return apiCallResult;
    }
  }
}

/*
 * Decodes a response once in the constructor and reads its status fields and result subtree by
 * path. Any decode failure, including a missing response block, is rethrown as IOException with
 * the original exception as its inner exception.
 */
namespace System.Data.SQLiteServer.IO.Tcp
{
  using System;
  using System.Data.SQLiteServer.IO.DataBlocks;
  using System.IO;

  internal class TcpApiCallResult
  {
    private DataBlock _responseBlock;
    private int _totalTime = -1;

    public TcpApiCallResult(byte[] responseData, int totalTime = -1)
    {
      try
      {
        _responseBlock = DataBlock.Decode(responseData).GetBlock("response");

        if (_responseBlock == null)
        {
          // The handler below catches this and wraps it, so callers see only IOException.
          throw new NullReferenceException("Failed to construct TCP API call result. The response block is invalid.");
        }
      }
      catch (Exception ex)
      {
        throw new IOException("Failed to construct TCP API call result. Failed to decode binary source data.", ex);
      }

      _totalTime = totalTime;
    }

    public bool Success
    {
      // Only a status/success of exactly 1 counts as success; a missing field reads as -1 and
      // gives false.
      get { return _responseBlock.GetInt32("status/success", -1) == 1; }
    }

    public int TotalTime { get { return _totalTime; } }

    public int ExecutionTime
    {
      get { return _responseBlock.GetInt32("status/time", -1); }
    }

    public string Message
    {
      get { return _responseBlock.GetString("status/message", string.Empty); }
    }

    public DataBlock ResultBlock
    {
      get { return _responseBlock.GetBlock("api/result"); }
    }
  }
}

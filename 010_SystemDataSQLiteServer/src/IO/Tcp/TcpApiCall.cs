/*
 * Builds the request tree for one API call: request/api holding a name, the API version and an
 * empty arguments container, which callers fill through ArgumentsBlock. TcpApiConnection.Execute
 * encodes RequestBlock and applies Timeout to the socket.
 */
namespace System.Data.SQLiteServer.IO.Tcp
{
  using System.Data.SQLiteServer.IO.DataBlocks;

  internal class TcpApiCall
  {
    public const int API_VERSION = 0;

    private ContainerDataBlock _requestBlock;
    private int _timeout = -1;

    public TcpApiCall(string apiName, int timeout = -1)
    {
      // A zero or negative timeout becomes -1, which socket timeouts treat as no limit.
      _timeout = (timeout > 0) ? timeout : -1;

      _requestBlock = new ContainerDataBlock("request");
      var apiBlock = new ContainerDataBlock("api");

      _requestBlock.ChildBlocks.Add(apiBlock);
      apiBlock.ChildBlocks.Add(new StringDataBlock("name", apiName));
      apiBlock.ChildBlocks.Add(new Int32DataBlock("version", API_VERSION));
      apiBlock.ChildBlocks.Add(new ContainerDataBlock("arguments"));
    }

    public int Timeout { get { return _timeout; } }

    public ContainerDataBlock RequestBlock { get { return _requestBlock; } }

    public string ApiName
    {
      get { return _requestBlock.GetString("api/name", null); }
    }

    public ContainerDataBlock ArgumentsBlock
    {
      get { return (ContainerDataBlock)_requestBlock.GetBlock("api/arguments"); }
    }
  }
}

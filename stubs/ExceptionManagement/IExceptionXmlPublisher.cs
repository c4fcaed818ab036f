// Stand-in for the exception-management block (not served by any registry): the interface of a publisher that takes the exception as XML.
using System.Collections.Specialized;
using System.Xml;

namespace cyrivo.emab
{
	public interface IExceptionXmlPublisher
	{
		void Publish(XmlDocument exceptionInfo, NameValueCollection configSettings);
	}
}

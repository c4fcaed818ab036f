// Stand-in for the exception-management block (not served by any registry): builds the exception document and hands it to the XML publishers.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Reflection;
using System.Xml;

namespace cyrivo.emab
{
	public static class ExceptionManager
	{
		private static List<IExceptionXmlPublisher> _Publishers;

		/// <summary>
		/// Writes the exception, its inner exceptions and the additional information as one &lt;Exception&gt;
		/// element under &lt;ExceptionInformation&gt; and passes the document to every publisher. The block
		/// names its publishers in the application's configuration; here every IExceptionXmlPublisher loaded
		/// in the application is one. A failing publisher is traced and the next one goes on.
		/// </summary>
		public static void Publish(Exception exception, NameValueCollection additionalInfo)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("ExceptionInformation");
			doc.AppendChild(root);
			XmlElement entry = pAppendException(root, exception);
			entry.SetAttribute("TimeStamp", DateTime.Now.ToString("s"));
			entry.SetAttribute("MachineName", Environment.MachineName);
			entry.SetAttribute("AppDomainName", AppDomain.CurrentDomain.FriendlyName);
			if (additionalInfo != null) pAppendCollection(entry, "AdditionalInfo", additionalInfo);

			foreach (IExceptionXmlPublisher publisher in pPublishers())
			{
				try { publisher.Publish(doc, new NameValueCollection()); }
				catch (Exception ex) { Trace.WriteLine("Publisher " + publisher.GetType().FullName + ": " + ex); }
			}
		}

		private static XmlElement pAppendException(XmlElement parent, Exception exception)
		{
			XmlElement element = parent.OwnerDocument.CreateElement("Exception");
			parent.AppendChild(element);
			element.SetAttribute("ExceptionType", exception.GetType().FullName);
			foreach (PropertyInfo property in exception.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.GetIndexParameters().Length > 0 || property.Name == "InnerException" || property.Name == "StackTrace") continue;
				object value;
				try { value = property.GetValue(exception, null); } catch (Exception) { continue; }
				if (value == null) continue;
				if (value is NameValueCollection) pAppendCollection(element, property.Name, (NameValueCollection)value);
				else if (value is string || value.GetType().IsPrimitive || value is Enum) element.SetAttribute(property.Name, Convert.ToString(value));
			}
			if (exception.StackTrace != null)
				element.AppendChild(parent.OwnerDocument.CreateElement("StackTrace")).InnerText = exception.StackTrace;
			if (exception.InnerException != null) pAppendException(element, exception.InnerException);
			return element;
		}

		private static void pAppendCollection(XmlElement parent, string name, NameValueCollection values)
		{
			if (values.Count == 0) return;
			XmlElement element = parent.OwnerDocument.CreateElement(name);
			parent.AppendChild(element);
			foreach (string key in values.AllKeys)
			{
				XmlElement item = parent.OwnerDocument.CreateElement("Entry");
				item.SetAttribute("Name", key);
				item.SetAttribute("Value", values[key]);
				element.AppendChild(item);
			}
		}

		private static List<IExceptionXmlPublisher> pPublishers()
		{
			if (_Publishers != null && _Publishers.Count > 0) return _Publishers;
			List<IExceptionXmlPublisher> publishers = new List<IExceptionXmlPublisher>();
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = assembly.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				catch (Exception) { continue; }
				foreach (Type type in types)
					if (type != null && !type.IsAbstract && typeof(IExceptionXmlPublisher).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
						publishers.Add((IExceptionXmlPublisher)Activator.CreateInstance(type));
			}
			return _Publishers = publishers;
		}
	}
}

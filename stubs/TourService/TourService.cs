// Stand-in for the Tour Manager web service (the SOAP server that TService/Reference.cs calls).
// A console program on HttpListener:
//   mono TourService.exe prefix database
// SOAP 1.1, document/literal, wrapped: each request body is read, and each answer written, by an
// XmlSerializer built from the signature of the method of Service that the SOAPAction names
// (XmlReflectionImporter.ImportMembersMapping), so both sides serialize the same classes; an
// exception becomes a SOAP fault.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace TourService
{
	public class Program
	{
		public const string Ns = "http://torberia.com/TourManagerServices";
		const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
		static readonly Dictionary<string, XmlSerializer[]> serializers = new Dictionary<string, XmlSerializer[]>();

		public static void Main(string[] args)
		{
			string prefix = args[0];
			string db = args[1];
			Start(prefix, db);
			Console.WriteLine("Tour Manager web service stand-in on " + prefix + ", database " + Path.GetFullPath(db));
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>
		/// Listens on the prefix and answers each request in turn on a background thread, working on
		/// the SQLite database at dbPath.
		/// </summary>
		static void Start(string prefix, string dbPath)
		{
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			Service service = new Service(dbPath);
			Thread loop = new Thread(delegate()
			{
				while (listener.IsListening)
				{
					HttpListenerContext ctx;
					try { ctx = listener.GetContext(); }
					catch (Exception) { break; }
					Handle(ctx, service);
				}
			});
			loop.IsBackground = true;
			loop.Start();
		}

		static void Handle(HttpListenerContext ctx, Service service)
		{
			byte[] answer;
			try
			{
				string action = (ctx.Request.Headers["SOAPAction"] ?? "").Trim('"');
				MethodInfo method = typeof(Service).GetMethod(action.Substring(action.LastIndexOf('/') + 1));
				if (method == null)
					throw new InvalidOperationException("Unknown SOAPAction '" + action + "'");
				XmlSerializer[] s = Serializers(method);
				ParameterInfo[] ps = method.GetParameters();
				object[] inValues;
				using (XmlReader r = XmlReader.Create(ctx.Request.InputStream))
				{
					r.MoveToContent();
					r.ReadStartElement("Envelope", SoapNs);
					r.MoveToContent();
					r.ReadStartElement("Body", SoapNs);
					r.MoveToContent();
					inValues = (object[])s[0].Deserialize(r);
				}
				object[] args = new object[ps.Length];
				for (int i = 0, k = 0; i < ps.Length; i++)
					if (!ps[i].IsOut)
						args[i] = inValues[k++];
				object result;
				try { result = method.Invoke(service, args); }
				catch (TargetInvocationException e) { throw e.InnerException; }
				List<object> outValues = new List<object>();
				if (method.ReturnType != typeof(void))
					outValues.Add(result);
				for (int i = 0; i < ps.Length; i++)
					if (ps[i].ParameterType.IsByRef)
						outValues.Add(args[i]);
				answer = Envelope(w => s[1].Serialize(w, outValues.ToArray()));
				ctx.Response.StatusCode = 200;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				answer = Envelope(w =>
				{
					w.WriteStartElement("soap", "Fault", SoapNs);
					w.WriteElementString("faultcode", "soap:Server");
					w.WriteElementString("faultstring", e.Message);
					w.WriteElementString("detail", "");
					w.WriteEndElement();
				});
				ctx.Response.StatusCode = 500;
			}
			try
			{
				ctx.Response.ContentType = "text/xml; charset=utf-8";
				ctx.Response.ContentLength64 = answer.Length;
				ctx.Response.OutputStream.Write(answer, 0, answer.Length);
				ctx.Response.Close();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.Message);
			}
		}

		/// <summary>
		/// The request and response serializers of a method: members named after its in (and ref)
		/// parameters, and after its result ("Method" + "Result") then its ref and out parameters.
		/// </summary>
		static XmlSerializer[] Serializers(MethodInfo method)
		{
			lock (serializers)
			{
				XmlSerializer[] s;
				if (serializers.TryGetValue(method.Name, out s))
					return s;
				List<XmlReflectionMember> inMembers = new List<XmlReflectionMember>();
				List<XmlReflectionMember> outMembers = new List<XmlReflectionMember>();
				if (method.ReturnType != typeof(void))
					outMembers.Add(Member(method.Name + "Result", method.ReturnType));
				foreach (ParameterInfo p in method.GetParameters())
				{
					Type t = p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType;
					if (!p.IsOut)
						inMembers.Add(Member(p.Name, t));
					if (p.ParameterType.IsByRef)
						outMembers.Add(Member(p.Name, t));
				}
				XmlReflectionImporter importer = new XmlReflectionImporter(Ns);
				XmlMembersMapping request = importer.ImportMembersMapping(method.Name, Ns, inMembers.ToArray(), true);
				XmlMembersMapping response = importer.ImportMembersMapping(method.Name + "Response", Ns, outMembers.ToArray(), true);
				s = XmlSerializer.FromMappings(new XmlMapping[] { request, response });
				serializers[method.Name] = s;
				return s;
			}
		}

		static XmlReflectionMember Member(string name, Type type)
		{
			XmlReflectionMember m = new XmlReflectionMember();
			m.MemberName = name;
			m.MemberType = type;
			return m;
		}

		static byte[] Envelope(Action<XmlWriter> body)
		{
			MemoryStream ms = new MemoryStream();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = new UTF8Encoding(false);
			using (XmlWriter w = XmlWriter.Create(ms, settings))
			{
				w.WriteStartDocument();
				w.WriteStartElement("soap", "Envelope", SoapNs);
				w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
				w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
				w.WriteStartElement("soap", "Body", SoapNs);
				body(w);
				w.WriteEndElement();
				w.WriteEndElement();
			}
			return ms.ToArray();
		}
	}
}

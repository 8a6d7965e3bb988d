// Stand-in for the Siebel automation object (Interop.cascomLib): the automation object of a running
// application, over an object tree held in memory (CASObject). It resolves ODS strings against the
// tree, writes the screen dump and the object definitions, runs the methods that part 002's proxies
// submit (CASAutomation.Methods.cs, CASAutomation.Controls.cs) and raises the record event while
// recording is started. Written from the calls parts 002 and 012 make.
using System;
using System.Diagnostics;
using System.Security;
using System.Text;
using System.Xml;

namespace Interop.cascomLib
{
	/// <summary>
	/// The automation object of the application whose object tree starts at <see cref="Root"/>.
	/// Calls are serialised; each failure is kept for <see cref="GetLastError"/>.
	/// </summary>
	public partial class CASAutomation : ISSCASAutomation
	{
		private readonly object sync = new object();
		private DateTime? busySince;
		private int opCount;

		public CASAutomation(CASObject root)
		{
			Root = root;
			Version = "8.1.1";
			SessionId = Guid.NewGuid().ToString("N");
			LastErrorMessage = "";
			LastOpId = "";
		}

		/// <summary>
		/// The application object (class "SiebApplication"); null when no application is loaded.
		/// </summary>
		public CASObject Root { get; set; }

		/// <summary>
		/// The application's version as GetObjectDefinitions reports it: numbers separated by dots.
		/// </summary>
		public string Version { get; set; }

		public string SessionId { get; set; }

		/// <summary>
		/// While true every Submit fails with <see cref="CASCodes.ApplicationBusy"/>.
		/// </summary>
		public bool Busy
		{
			get { return busySince != null; }
			set { busySince = value ? (busySince ?? DateTime.UtcNow) : (DateTime?)null; }
		}

		public bool Recording { get; private set; }

		/// <summary>
		/// The last value given to SetSubmitTimeout (seconds); Submit never waits, so it is kept only.
		/// </summary>
		public int SubmitTimeout { get; private set; }

		/// <summary>
		/// The application's time-out (seconds) set by its SetTimeOut method.
		/// </summary>
		public int TimeOut { get; private set; }

		public int LastErrorCode { get; private set; }

		public string LastErrorMessage { get; private set; }

		/// <summary>
		/// The number (as text) of the last action done on the application, counted from 1.
		/// </summary>
		public string LastOpId { get; private set; }

		/// <summary>
		/// How long the last action took, in milliseconds.
		/// </summary>
		public int LastOpTime { get; private set; }

		public event CASRecordEventHandler Record;

		public int Submit(string ods, string method, object args, out object ret, out string err)
		{
			lock (sync)
			{
				ret = null;
				err = null;
				try
				{
					if (Busy)
						throw new CASException(CASCodes.ApplicationBusy, "The application is busy");
					CASObject target = Resolve(ods);
					if (string.IsNullOrEmpty(method))
						throw new CASException(CASCodes.MethodEmpty, "The method name is empty");
					Handler handler = FindHandler(target.ClassName, method);
					if (handler == null)
						throw new CASException(CASCodes.InvalidMethod, "Method " + method + " is not supported by class " + target.ClassName);
					Call call = new Call(this, target, method, ToArgs(args));
					Stopwatch watch = Stopwatch.StartNew();
					ret = handler(call);
					if (call.Recorded)
					{
						LastOpTime = (int)watch.ElapsedMilliseconds;
						LastOpId = (++opCount).ToString();
						LastErrorCode = CASCodes.Success;
						LastErrorMessage = "";
						if (Recording)
							RaiseRecord(target.ODS, method, call.Args);
					}
					return CASCodes.Success;
				}
				catch (CASException e)
				{
					ret = null;
					return Fail(e, out err);
				}
			}
		}

		public int GetRootObject(out string ods, out string err)
		{
			lock (sync)
			{
				ods = null;
				err = null;
				if (Root == null)
					return Fail(NoApplication(), out err);
				ods = Root.ODS;
				return CASCodes.Success;
			}
		}

		public int GetObjectFromId(string htmlId, out string ods, out string err)
		{
			lock (sync)
			{
				ods = null;
				err = null;
				if (Root == null)
					return Fail(NoApplication(), out err);
				CASObject o = string.IsNullOrEmpty(htmlId) ? null : FindById(Root, htmlId);
				if (o == null)
					return Fail(new CASException(CASCodes.InvalidArgValue, "No object is shown by the HTML element '" + htmlId + "'"), out err);
				ods = o.ODS;
				return CASCodes.Success;
			}
		}

		/// <summary>
		/// Mode 1 writes <c>&lt;SiebelObjTree&gt;</c> holding the object of <paramref name="ods"/> with
		/// all its descendants, inside the chain of its ancestors up to the application (the whole
		/// tree for a null or empty ODS). Each object is an <c>Obj</c> element with ClassName and
		/// RepositoryName, its children, and last <c>&lt;Properties&gt;&lt;Property Name="HtmlId"
		/// Value="s_..."/&gt;&lt;/Properties&gt;</c>.
		/// </summary>
		public int GetObjectContents(int mode, string ods, out string xml, out string err)
		{
			lock (sync)
			{
				xml = null;
				err = null;
				try
				{
					if (mode != 1)
						throw new CASException(CASCodes.InvalidArgValue, "Mode " + mode + " is not supported; mode 1 gives the object tree");
					if (Root == null)
						throw NoApplication();
					CASObject target = string.IsNullOrEmpty(ods) ? null : Resolve(ods);
					StringBuilder sb = new StringBuilder("<SiebelObjTree>");
					Root.WriteDump(sb, target);
					xml = sb.Append("</SiebelObjTree>").ToString();
					return CASCodes.Success;
				}
				catch (CASException e)
				{
					return Fail(e, out err);
				}
			}
		}

		/// <summary>
		/// Writes <c>&lt;SiebelObjectsConfig Version="..."&gt;</c> with one <c>Class</c> element per
		/// class the stand-in knows, listing its methods. <paramref name="ver"/> (the format the caller
		/// asks for) is not read.
		/// </summary>
		public int GetObjectDefinitions(string ver, out string xml, out string err)
		{
			lock (sync)
			{
				err = null;
				StringBuilder sb = new StringBuilder("<SiebelObjectsConfig Version=\"");
				sb.Append(SecurityElement.Escape(Version ?? "")).Append("\">");
				WriteDefinitions(sb);
				xml = sb.Append("</SiebelObjectsConfig>").ToString();
				return CASCodes.Success;
			}
		}

		public int SetSubmitTimeout(int sec, out string err)
		{
			lock (sync)
			{
				err = null;
				if (sec < 0)
					return Fail(new CASException(CASCodes.InvalidArgValue, "The submit time-out can't be negative"), out err);
				SubmitTimeout = sec;
				return CASCodes.Success;
			}
		}

		public int GetLastError(out string err)
		{
			lock (sync)
			{
				err = LastErrorMessage;
				return LastErrorCode;
			}
		}

		public int StartRecording(out string err)
		{
			err = null;
			Recording = true;
			return CASCodes.Success;
		}

		public int StopRecording(out string err)
		{
			err = null;
			Recording = false;
			return CASCodes.Success;
		}

		/// <summary>
		/// Follows the ODS from the application down, one <c>Obj</c> element per level, matching the
		/// children by ClassName and RepositoryName. The application matches by ClassName alone when
		/// its own RepositoryName is empty (callers then fill in a name of their own).
		/// </summary>
		internal CASObject Resolve(string ods)
		{
			if (string.IsNullOrEmpty(ods))
				throw new CASException(CASCodes.OdsEmpty, "The ODS is empty");
			if (Root == null)
				throw NoApplication();
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			try
			{
				doc.LoadXml(ods);
			}
			catch (XmlException e)
			{
				throw new CASException(CASCodes.InvalidOds, "The ODS is not valid XML: " + e.Message);
			}
			XmlElement e0 = doc.DocumentElement;
			if (e0.Name != "Obj" || e0.GetAttribute("ClassName") != Root.ClassName
				|| (Root.RepositoryName.Length != 0 && e0.GetAttribute("RepositoryName") != Root.RepositoryName))
				throw new CASException(CASCodes.InvalidOds, "The ODS does not start at the application " + Root + ": " + ods);
			CASObject o = Root;
			for (XmlElement e = OnlyChild(e0, ods); e != null; e = OnlyChild(e, ods))
			{
				string cls = e.GetAttribute("ClassName");
				string rep = e.GetAttribute("RepositoryName");
				CASObject found = null;
				foreach (CASObject child in o.Children)
				{
					if (child.ClassName != cls || child.RepositoryName != rep)
						continue;
					if (found != null)
						throw new CASException(CASCodes.OdsNotUnique, "The ODS names more than one object: " + ods);
					found = child;
				}
				if (found == null)
					throw new CASException(CASCodes.InvalidOds, "No " + cls + " \"" + rep + "\" under " + o + "; the object may have disappeared");
				o = found;
			}
			return o;
		}

		private static XmlElement OnlyChild(XmlElement e, string ods)
		{
			XmlElement only = null;
			foreach (XmlNode n in e.ChildNodes)
			{
				XmlElement c = n as XmlElement;
				if (c == null)
					continue;
				if (c.Name != "Obj" || only != null)
					throw new CASException(CASCodes.InvalidOds, "The ODS is not one path of Obj elements: " + ods);
				only = c;
			}
			return only;
		}

		private static CASObject FindById(CASObject o, string htmlId)
		{
			if (o.HtmlId == htmlId)
				return o;
			foreach (CASObject child in o.Children)
			{
				CASObject found = FindById(child, htmlId);
				if (found != null)
					return found;
			}
			return null;
		}

		private static object[] ToArgs(object args)
		{
			if (args == null)
				return new object[0];
			Array array = args as Array;
			if (array == null)
				return new object[] { args };
			object[] list = new object[array.Length];
			for (int i = 0; i < list.Length; i++)
				list[i] = array.GetValue(i);
			return list;
		}

		private void RaiseRecord(string ods, string method, object[] args)
		{
			CASRecordEventHandler handler = Record;
			if (handler == null)
				return;
			object pArgs = args.Length == 0 ? null : args.Length == 1 ? args[0] : args.Clone();
			handler(ods, method, ref pArgs);
		}

		/// <summary>
		/// Milliseconds since <see cref="Busy"/> was set, 0 while the application is not busy.
		/// </summary>
		internal int BusyTime()
		{
			DateTime? since = busySince;
			return since == null ? 0 : (int)(DateTime.UtcNow - since.Value).TotalMilliseconds;
		}

		private int Fail(CASException e, out string err)
		{
			err = e.Message;
			LastErrorCode = e.Code;
			LastErrorMessage = e.Message;
			return e.Code;
		}

		private static CASException NoApplication()
		{
			return new CASException(CASCodes.ApplicationNotFound, "No application is loaded");
		}
	}

	/// <summary>
	/// A failed call: its result code and message.
	/// </summary>
	internal class CASException : Exception
	{
		public CASException(int code, string message) : base(message)
		{
			Code = code;
		}

		public int Code { get; private set; }
	}
}

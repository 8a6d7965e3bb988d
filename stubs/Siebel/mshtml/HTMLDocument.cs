// Stand-in for the browser's HTML object model (mshtml): a document with its elements and frames, the
// frames collection and the window of a frame. Plain objects that hold their values in memory.
using System;
using System.Collections.Generic;

namespace mshtml
{
	/// <summary>
	/// A document: its elements (looked up by id), its frames and its loading state.
	/// </summary>
	public class HTMLDocument : IHTMLDocument2, IHTMLDocument3
	{
		private readonly List<IHTMLElement> elements = new List<IHTMLElement>();
		private readonly FramesCollection frameList = new FramesCollection();

		public HTMLDocument()
		{
			readyState = "complete";
		}

		public FramesCollection frames
		{
			get { return frameList; }
		}

		/// <summary>
		/// "complete" once the document has loaded; a caller may set it to "loading" or "interactive".
		/// </summary>
		public string readyState { get; set; }

		/// <summary>
		/// The first element of this document (frames not included) whose id is <paramref name="v"/>,
		/// compared as the browser does, without case; null if there is none.
		/// </summary>
		public IHTMLElement getElementById(string v)
		{
			foreach (IHTMLElement e in elements)
			{
				if (string.Equals(e.id, v, StringComparison.OrdinalIgnoreCase))
					return e;
			}
			return null;
		}

		/// <summary>
		/// Puts an element into this document and returns it.
		/// </summary>
		public T Add<T>(T element) where T : IHTMLElement
		{
			elements.Add(element);
			return element;
		}

		/// <summary>
		/// Adds a frame of the given name and height (0 for a hidden frame) with a new, empty document,
		/// and returns the frame's window; its <c>document</c> takes the frame's elements.
		/// </summary>
		public HTMLWindow2 AddFrame(string name, int height)
		{
			HTMLFrameElement frame = new HTMLFrameElement();
			frame.height = height;
			HTMLWindow2 window = new HTMLWindow2(name, new HTMLDocument(), frame);
			frame.contentWindow = window;
			elements.Add(frame);
			frameList.Add(window);
			return window;
		}
	}

	/// <summary>
	/// The windows of the frames of a document, in document order.
	/// </summary>
	public class FramesCollection
	{
		private readonly List<HTMLWindow2> windows = new List<HTMLWindow2>();

		public int length
		{
			get { return windows.Count; }
		}

		/// <summary>
		/// The frame window at a zero-based index (a number) or with a name (a string); null if there
		/// is none.
		/// </summary>
		public object item(ref object pvarIndex)
		{
			string name = pvarIndex as string;
			if (name != null)
				return windows.Find(w => w.name == name);
			int i = Convert.ToInt32(pvarIndex);
			return (i >= 0 && i < windows.Count) ? windows[i] : null;
		}

		internal void Add(HTMLWindow2 window)
		{
			windows.Add(window);
		}
	}

	/// <summary>
	/// The window of a frame: its name, its document, the frame element that holds it, and the
	/// frames of its own document.
	/// </summary>
	public class HTMLWindow2 : IHTMLWindow2
	{
		private readonly HTMLDocument doc;

		public HTMLWindow2(string name, HTMLDocument document, IHTMLElement frameElement)
		{
			this.name = name;
			this.doc = document;
			this.frameElement = frameElement;
		}

		public string name { get; private set; }

		/// <summary>
		/// The FRAME/IFRAME element that shows this window.
		/// </summary>
		public IHTMLElement frameElement { get; private set; }

		public IHTMLDocument2 document
		{
			get { return doc; }
		}

		/// <summary>
		/// The same document as <see cref="document"/>, typed for building it.
		/// </summary>
		public HTMLDocument Document
		{
			get { return doc; }
		}

		public FramesCollection frames
		{
			get { return doc.frames; }
		}
	}
}

// Stand-in for the browser control (Interop.Shdocvw): the browser interface and the event source that
// parts 002 and 012 use, and a plain browser that holds its document and window values and reports a
// finished navigation.
namespace Interop.Shdocvw
{
	/// <summary>
	/// The browser as parts 002 and 012 read it.
	/// </summary>
	public interface IWebBrowser2
	{
		/// <summary>
		/// The loaded document (an <c>mshtml.HTMLDocument</c>), or null before the first navigation.
		/// </summary>
		object Document { get; }
		int HWND { get; }
		bool TopLevelContainer { get; }
		int Left { get; set; }
		int Top { get; set; }
	}

	/// <summary>
	/// Called when a document has finished loading; <paramref name="pDisp"/> is the browser that
	/// loaded it, <paramref name="URL"/> its address.
	/// </summary>
	public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object pDisp, ref object URL);

	/// <summary>
	/// The browser's events that a listener hooks.
	/// </summary>
	public interface DWebBrowserEvents2_Event
	{
		event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;
	}

	/// <summary>
	/// A browser: its window handle and position, whether it is a top-level browser (not one inside a
	/// frame), and its document. <see cref="Navigate"/> loads a document and raises
	/// <see cref="DocumentComplete"/>.
	/// </summary>
	public class WebBrowser : IWebBrowser2, DWebBrowserEvents2_Event
	{
		public WebBrowser()
		{
			TopLevelContainer = true;
		}

		public object Document { get; private set; }

		public int HWND { get; set; }

		public bool TopLevelContainer { get; set; }

		public int Left { get; set; }

		public int Top { get; set; }

		public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;

		/// <summary>
		/// Shows <paramref name="document"/> as the page at <paramref name="url"/>, then tells the
		/// listeners that the document is complete.
		/// </summary>
		public void Navigate(string url, object document)
		{
			Document = document;
			DWebBrowserEvents2_DocumentCompleteEventHandler handler = DocumentComplete;
			if (handler != null)
			{
				object u = url;
				handler(this, ref u);
			}
		}
	}
}

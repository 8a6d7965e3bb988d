// Stand-in for the browser's HTML object model (mshtml): the interfaces whose members parts 002 and 012
// call. The classes beside this file implement them with plain values held in memory.
namespace mshtml
{
	/// <summary>
	/// An element of a document; only its id is read.
	/// </summary>
	public interface IHTMLElement
	{
		string id { get; set; }
	}

	/// <summary>
	/// An OBJECT element; <c>object</c> is the control it hosts.
	/// </summary>
	public interface IHTMLObjectElement
	{
		object @object { get; }
	}

	/// <summary>
	/// A FRAME or IFRAME element seen for its height.
	/// </summary>
	public interface IHTMLFrameElement2
	{
		object height { get; set; }
	}

	/// <summary>
	/// A FRAME or IFRAME element seen for the window it shows.
	/// </summary>
	public interface IHTMLFrameBase2
	{
		IHTMLWindow2 contentWindow { get; }
	}

	/// <summary>
	/// A window: the top window of a document or the window of a frame.
	/// </summary>
	public interface IHTMLWindow2
	{
		IHTMLDocument2 document { get; }
		FramesCollection frames { get; }
		string name { get; }
	}

	/// <summary>
	/// A document seen for its frames and its loading state ("loading", "interactive", "complete").
	/// </summary>
	public interface IHTMLDocument2
	{
		FramesCollection frames { get; }
		string readyState { get; }
	}

	/// <summary>
	/// A document seen for its element lookup by id.
	/// </summary>
	public interface IHTMLDocument3
	{
		IHTMLElement getElementById(string v);
	}
}

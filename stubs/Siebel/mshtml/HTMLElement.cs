// Stand-in for the browser's HTML object model (mshtml): the elements that parts 002 and 012 read, a
// plain element, a frame element and an OBJECT element that hosts a control.
namespace mshtml
{
	/// <summary>
	/// An element with an id.
	/// </summary>
	public class HTMLElement : IHTMLElement
	{
		public HTMLElement()
		{
		}

		public HTMLElement(string id)
		{
			this.id = id;
		}

		public string id { get; set; }
	}

	/// <summary>
	/// A FRAME/IFRAME element: its height and the window it shows (<see cref="HTMLDocument.AddFrame"/>
	/// makes both).
	/// </summary>
	public class HTMLFrameElement : HTMLElement, IHTMLFrameElement2, IHTMLFrameBase2
	{
		public object height { get; set; }

		public IHTMLWindow2 contentWindow { get; internal set; }
	}

	/// <summary>
	/// An OBJECT element and the control it hosts, e.g. the Siebel automation object under the id
	/// "S_CAS".
	/// </summary>
	public class HTMLObjectElement : HTMLElement, IHTMLObjectElement
	{
		private readonly object control;

		public HTMLObjectElement(string id, object control) : base(id)
		{
			this.control = control;
		}

		public object @object
		{
			get { return control; }
		}
	}
}

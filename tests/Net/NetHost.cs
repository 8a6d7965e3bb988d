using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Object;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;
using Xunit;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Screen = MelleVan.Ft.Sys.Graphical.Screen;
using Action = System.Action;

namespace Tests.Net
{
	/// <summary>The WinForms tests share one X display: they run one after the other.</summary>
	[CollectionDefinition("WinForms")]
	public class WinFormsCollection
	{
	}

	/// <summary>Does the host's part for the .NET domain: 003's registrations, a shown form, the recorder's stages.</summary>
	internal static class NetHost
	{
		/// <summary>The .NET domain with part 003's registration file, as the host loads it.</summary>
		public static NetTestDomainImplementation Domain()
		{
			NetTestDomainImplementation domain = new NetTestDomainImplementation();
			ProxyRegistrations.RegisterWith(domain, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MelleVan.Ft.Domain.Net.proxies.txt"));
			return domain;
		}

		/// <summary>A shown form holding <paramref name="controls"/> (the last one docked first).</summary>
		public static Form Show(params Control[] controls)
		{
			Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(40, 40), Width = 520, Height = 360 };
			form.Controls.AddRange(controls);
			form.Show();
			Application.DoEvents();
			return form;
		}

		public static Point Centre(Rectangle r)
		{
			return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
		}

		/// <summary>The step <see cref="RecordStep"/> records, as "ProxyClass.step(args)".</summary>
		public static string Record(ProxyTestObject proxy, Point down, Point up, int clicks, bool drag, Action meanwhile = null)
		{
			MethodSpecification step = RecordStep(proxy, down, up, clicks, drag, meanwhile);
			return step == null ? null : step.GetTarget().GetType().Name + "." + step;
		}

		/// <summary>
		/// Plays one mouse action to the proxy as the recorder does: the first press (one click so
		/// far), then the release and the stage after it with the action's click count, with
		/// <paramref name="meanwhile"/> standing for what the control does between press and
		/// release. Gives the step the proxy recorded.
		/// </summary>
		public static MethodSpecification RecordStep(ProxyTestObject proxy, Point down, Point up, int clicks, bool drag, Action meanwhile = null)
		{
			MouseEventInfo press = new MouseEventInfo(down.X, down.Y, MouseModifiers.LEFT);
			MouseActionInfo pressed = new MouseActionInfo(IMouseActionInfo.PRE_DOWN, 1, false, press);
			proxy.ProcessMouseEvent(pressed);
			if (meanwhile != null)
				meanwhile();
			Application.DoEvents();
			MouseActionInfo action = new MouseActionInfo(IMouseActionInfo.PRE_UP, clicks, drag, press, new MouseEventInfo(up.X, up.Y, MouseModifiers.LEFT));
			action.SetActionMethodSpecification(pressed.GetActionMethodSpecification());
			proxy.ProcessMouseEvent(action);
			action.SetEventState(IMouseActionInfo.POST_UP);
			proxy.ProcessMouseEvent(action);
			return action.GetActionMethodSpecification();
		}

		public static string Click(ProxyTestObject proxy, Point at, int clicks = 1)
		{
			return Record(proxy, at, at, clicks, false);
		}

		/// <summary>
		/// Plays a recorded step back as the host does: the member of the step's name (first letter
		/// upper-cased) called with the step's arguments through a test object bound to its proxy.
		/// Gives the mouse input sent.
		/// </summary>
		public static InputEvent[] Play(MethodSpecification step)
		{
			string name = step.GetName();
			TestObject testObject = new TestObject(new TestObjectReference(step.GetTarget()));
			return Input(() => testObject.InvokeProxy(char.ToUpperInvariant(name[0]) + name.Substring(1), null, step.GetArgs()));
		}

		/// <summary>The mouse input sent to the screen by <paramref name="play"/> (window activations left out).</summary>
		public static InputEvent[] Input(Action play)
		{
			int before = Screen.GetInputLog().Length;
			play();
			return Screen.GetInputLog().Skip(before).Where(e => e.Action != "activate").ToArray();
		}
	}
}

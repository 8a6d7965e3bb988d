// Stand-in for the host test tool: channels, the host's way to run a piece of proxy code on the
// thread that owns a control. Here every channel runs its runnable on the calling thread, and keeps
// track of which channel is current, so that proxy code that asks "am I on the base channel?"
// gets a true answer.
using System;

namespace MelleVan.Ft.Domain
{
	/// <summary>A place where runnables run (a UI thread of the application, the host's base channel ...).</summary>
	public partial interface IChannel
	{
		/// <summary>Runs <paramref name="runnable"/> on this channel and returns what it returned.</summary>
		object Send(ChannelRunnable runnable);

		/// <summary>True while code runs on this channel.</summary>
		bool IsCurrentChannel();
	}

	/// <summary>A piece of proxy code to be run on a channel.</summary>
	public abstract partial class ChannelRunnable
	{
		public abstract object Send();
	}

	/// <summary>
	/// Thrown by proxy code that must go on on another channel: the host catches it and runs the
	/// runnable on its base channel, and hands the runnable's result (or exception) to the caller.
	/// </summary>
	public partial class ChannelSwitchException : MelleVanException
	{
		private readonly ChannelRunnable runnable;

		public ChannelSwitchException(ChannelRunnable runnable) : base("channel switch")
		{
			this.runnable = runnable;
		}

		/// <summary>Runs the runnable on the base channel, as the host does, and returns its result.</summary>
		public object RunOnBaseChannel()
		{
			return MelleVan.Ft.Sys.TestContext.GetBaseChannel().Send(runnable);
		}
	}

	/// <summary>The channel of one thread (of the window <c>hWnd</c>); runs its runnables on the calling thread.</summary>
	public partial class ThreadChannel : IChannel
	{
		[ThreadStatic]
		private static IChannel current;

		private readonly IntPtr hWnd;

		public ThreadChannel(IntPtr hWnd, int threadId)
		{
			this.hWnd = hWnd;
		}

		/// <summary>The channel whose runnable runs now on this thread, or null outside any.</summary>
		public static IChannel GetCurrentChannel()
		{
			return current;
		}

		public virtual object Send(ChannelRunnable runnable)
		{
			IChannel previous = current;
			current = this;
			try
			{
				return runnable.Send();
			}
			finally
			{
				current = previous;
			}
		}

		public virtual bool IsCurrentChannel()
		{
			return current == this;
		}
	}

	/// <summary>The host's own channel: current whenever no other channel's runnable runs.</summary>
	public partial class BaseChannel : ThreadChannel
	{
		public BaseChannel() : base(IntPtr.Zero, 0)
		{
		}

		public override bool IsCurrentChannel()
		{
			IChannel now = GetCurrentChannel();
			return now == null || now == this;
		}
	}

	/// <summary>Where the host runs a proxy's calls.</summary>
	public enum ThreadingModel
	{
		Any,
		APARTMENT,
		Apartment,
		BOTH,
		Both,
		BOTH_APARTMENTED,
		EMULATED,
		FTNET,
		InReqThr,
		Main,
		MAIN_THREAD,
		Privaro,
		RenderThread,
		SERIAL,
		SINGLE_MESSAGING,
		SingleThreaded,
		Slave,
		STA,
		UI_Thread_Only,
		WorkInInvokingThread
	}

	/// <summary>Says where the host runs a proxy class's calls. The stand-in runs them all on the calling thread.</summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public partial class ThreadingModelAttribute : Attribute
	{
		public ThreadingModelAttribute(ThreadingModel model)
		{
		}
	}
}

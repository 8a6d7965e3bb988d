/*
 * Turns a handle to global memory that holds a marshaled COM interface into a test proxy. Send
 * wraps the memory in a stream, unmarshals the interface, casts it to an HTML element, and asks
 * the domain for a proxy built from the element's id and the stored bounds. ReleaseMeowPacket
 * unmarshals the same kind of packet only to release the interface, and then frees the memory
 * itself, because the stream is created without delete-on-release.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using mshtml;
using MelleVan.Ft.Util;
using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Domain.Siebel
{
	using Object = System.Object;
	public class MarshalMeowPacketToSiebel : ChannelRunnable
	{
		/// <summary>
		/// Handle of the global memory block that holds the marshaled interface; it is cast to int
		/// when the stream is created over it.
		/// </summary>
		private long meowPacket;
		private IChannel channel;
		private SiebelTestDomainImplementation domain;

		/// <summary>
		/// Screen bounds passed unchanged to the wrapper object, so the proxy knows where the
		/// element sits.
		/// </summary>
		private Rectangle bounds;
		[DllImport("ole32.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern uint CreateStreamOnHGlobal(int hGlobal, int deleteOnRelease, out UCOMIStream stream);

		[DllImport("ole32.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern uint CoUnmarshalInterface(UCOMIStream stream, ref Guid refId, out IntPtr ppv);

		[DllImport("ole32.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern uint CoMarshalInterface(UCOMIStream stream, ref Guid refId, IntPtr ppv, uint destContext, IntPtr reserved, uint mshlFlags);

		[DllImport("ole32.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern uint GetHGlobalFromStream(UCOMIStream stream, out int handle);

		static FtDebug debug;

		public MarshalMeowPacketToSiebel(long meowPacket, IChannel channel, SiebelTestDomainImplementation domain, Rectangle bounds)
		{
			this.meowPacket = meowPacket;
			this.channel = channel;
			this.domain = domain;
            this.bounds = bounds;
		}

		/// <summary>
		/// Failed COM calls are logged and give null rather than an exception, and so does an
		/// object that is not an HTML element.
		/// </summary>
		public override object Send()
		{
			debug.Debug("Attempting to unmarshal meow: {0:x}", meowPacket);

			UCOMIStream stream;
			uint hret = CreateStreamOnHGlobal((int)meowPacket, 0, out stream);

			if (hret == 0)
			{
				IntPtr pos = System.IntPtr.Zero;
				// Rewinds the stream so unmarshaling reads the packet from its first byte.
				stream.Seek(0, 0, pos);
				IntPtr targetobj;
				hret = CoUnmarshalInterface(stream, ref iunknownRefIID, out targetobj);
				if (hret == 0)
				{
					IHTMLElement element = null;
    				try
					{
						element = Marshal.GetObjectForIUnknown(targetobj) as IHTMLElement;
						if (element != null)
						{
							SiebelWrapperObject wrapperObj = SiebelWrapperObject.GetFromId(element.id,null, bounds);
							return (Object)domain.GetProxy(wrapperObj, channel);
						}
					}
					finally
					{
						// Releases the runtime wrapper once the id has been read, whether or not a
						// proxy was found.
						if (element != null)
						{
							Marshal.ReleaseComObject(element);
						}
					}
				}
				else
				{
					debug.Warning("CoUnmarshalInterface failed, error = {0:x}", hret);
				}
			}
			else
			{
				debug.Warning("CreateStreamOnHGlobal failed, error = {0:x}", hret);
			}

			return null;
		}

		/// <summary>
		/// The memory is freed even when unmarshaling fails, but not when the stream itself cannot
		/// be created.
		/// </summary>
		public static void ReleaseMeowPacket(int handleMeow, ref Guid guid)
		{
			UCOMIStream stream;
			uint hret = CreateStreamOnHGlobal (handleMeow, 0, out stream);
				if (hret == 0)
				{
					IntPtr pos = System.IntPtr.Zero;
					stream.Seek(0, 0, pos);
					IntPtr targetobj;
					hret = CoUnmarshalInterface(stream, ref guid, out targetobj);
					if (hret != 0)
					{
						debug.Error("CoUnmarshalInterface failed: {0:x}", hret);
					}
					else
					{
						Marshal.Release(targetobj);
					}
				
					debug.Debug("Freeing Meow packet - mem handle = {0:x}", handleMeow);
					Marshal.FreeHGlobal((IntPtr)handleMeow);
				}
				else
				{	
					debug.Error("CreateStreamonHGlobal failed: {0:x}", hret);
				}
		}

		static Guid iunknownRefIID;
	}
}

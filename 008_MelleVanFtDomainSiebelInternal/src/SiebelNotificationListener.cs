using System; 
using Microsoft.Win32;
using System.Runtime.InteropServices;
using MelleVan.Ft.Util;
using System.Security.Permissions;

namespace MelleVan.Ft.Domain.Siebel.Internal
{
	/// <summary>
	/// COM Object that can be queried for by the CAS notifier tool
	/// It implements the ISiebelNotificationListener interface that
	/// we will add an entry for in the HKEY_LOCAL_MACHINE registry 
	/// for executables to look up and provide notifications when
	/// applications attach/detach
	/// </summary>
	[Guid("2FCF3160-B5C0-4611-BEBE-BCFD115ED67C"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ISiebelNotificationListener
	{
		/*
		 * Initializes the notification listener with callback
         * information about the client form that applications
         * can use to hook into
         * @param hWnd HWND of the client frame
         * @param frmName the name of the client form
         * @return integer result code (0 for success)
         */
		int Init(int hWnd, string frmName);

		/*
		 * Destroys the notification listener
         * @return integer result code (0 for success)
         */
		int Destroy();
	}


	/// <summary>
	/// COM class the notifier creates; each attach or detach is broadcast as a window message.
	/// </summary>
	[Guid("F634F97D-F600-460d-827A-0D1A279B8BA5")]
	[ClassInterface(ClassInterfaceType.None)]
	public class SiebelNotificationListener : ISiebelNotificationListener
	{
		[DllImport("user32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		static extern uint RegisterWindowMessage(string lpString);

		[DllImport("user32.dll",SetLastError=true)]
		static extern bool PostMessage( IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam );

		[DllImport("user32.dll",SetLastError=true)]
		static extern uint GetWindowThreadProcessId( IntPtr hWnd, out uint lpdwProcessId );

		private const string REGKEY_CAS = @"SOFTWARE\Siebel Systems, Inc.\Client Automation Services\CASNotifier";
		/// <summary>
		/// Event codes are sent in wParam so one registered message can signal both events.
		/// </summary>
		private const int CASATTACH_EVENT = 100;
		private const int CASDETACH_EVENT = 101;

		private static uint IVORYMSG = RegisterWindowMessage("IvoryEvent");
		private static IntPtr HWND_BROADCAST = new IntPtr(0xffff);

		private int  m_hWnd;
		private string m_frmName;
			
		private static FtDebug debug = new FtDebug("SiebelDomain");

		public SiebelNotificationListener()
		{
		}

		/// <summary>
		/// Always returns 0, whatever the result of the broadcast.
		/// </summary>
		public int Init(int hWnd, string frmName) 
		{
			m_hWnd = hWnd;
			m_frmName = frmName;

			debug.Verbose("Request Attach to CAS : 0x{0:x} {1}", m_hWnd, m_frmName);
			AttachCAS(m_hWnd, m_frmName);
			return 0;
		}

		public int Destroy() 
		{
			debug.Verbose("Request DETACH from CAS");
			DetachCAS();
			return 0;
		}

		private void AttachCAS(int hWnd, string frmName) 
		{
			uint processId;
			GetWindowThreadProcessId(new IntPtr(hWnd), out processId);
			// wParam carries the event code and lParam the id of the process that owns the client
			// frame window. PostMessage queues the message and returns without waiting for any
			// receiver.
			PostMessage(HWND_BROADCAST, IVORYMSG, new IntPtr(CASATTACH_EVENT), new IntPtr(processId));
		}

		private void DetachCAS() 
		{
			// Detach carries no process id, only the event code.
			PostMessage(HWND_BROADCAST, IVORYMSG, new IntPtr(CASDETACH_EVENT), IntPtr.Zero);
		}

		[ComRegisterFunction]
		public static void RegisterFunction(Type t)
		{
			RegistryKey keyLM = Registry.LocalMachine;
			RegistryKey keyCAS = keyLM.OpenSubKey(REGKEY_CAS, true);
			// Registry subkey name is the class GUID, braced and uppercased, e.g.
			// "{F634F97D-F600-460D-827A-0D1A279B8BA5}".
			string guidStr = "{" + t.GUID.ToString().ToUpper() + "}";

			// If the notifier key does not exist, registration writes nothing and the key is not
			// created.
			if (keyCAS != null)
			{
				RegistryKey sub = keyCAS.CreateSubKey(guidStr);
				if (sub != null)
					sub.Close();
				keyCAS.Close();
			}
			keyLM.Close();
		}

		[ComUnregisterFunction]
		public static void UnregisterFunction(Type t)
		{
			RegistryKey keyLM = Registry.LocalMachine;
			RegistryKey keyCAS = keyLM.OpenSubKey(REGKEY_CAS, true);
			string guidStr = "{" + t.GUID.ToString().ToUpper() + "}";

			if (keyCAS != null)
			{
				// Passing false means no exception is thrown if the entry is already gone, so
				// unregistering twice is harmless.
				keyCAS.DeleteSubKey(guidStr, false);
				keyCAS.Close();
			}
			keyLM.Close();
		}
	}
}

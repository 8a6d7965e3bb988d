/*
 * Sends debug text both to one shared FtDebug logger and to the Windows debugger output, prefixing
 * it with a module name; the static MyDebug uses whichever name the latest constructor stored.
 */
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.PBWin32
{
    public sealed class MyFtDebug
    {

        private string moduleName ;
        
        /// <summary>
        /// Shared by all instances and overwritten by each constructor; until one runs it is null,
        /// which concatenates as empty.
        /// </summary>
        static string modName ; 

        private static FtDebug dbg = new FtDebug( "MyFtDebugPBProxy" ) ;
        
        public MyFtDebug( string name )
        {
            this.moduleName = name ;
            modName = name ; 
        }

       
        public void Debug( string msg )
        {
            dbg.Debug( moduleName + " : " + msg) ;
            NativeMethods.OutputDebugString( moduleName + " : " + msg ) ;
        }
		public static void MyDebug( string msg )
		{
            // The logger copy gets a fixed prefix rather than modName, so the two outputs differ.
            dbg.Debug("PBRework : core " + msg);
            NativeMethods.OutputDebugString( modName + " : " + msg ) ;
		}
    }
}

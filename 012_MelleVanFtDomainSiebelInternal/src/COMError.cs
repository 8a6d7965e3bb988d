/*
 * Standard COM HRESULT failure codes, held as signed ints for comparing with returned values.
 */
namespace MelleVan.Ft.Domain.Siebel.Internal
{
    public class COMError
    {
        public const int E_NOINTERFACE = unchecked((int)0x80004002);
        
        // -2147467259
        public const int E_FAIL = unchecked((int)0x80004005);
    }
}

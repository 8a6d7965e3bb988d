/*
 * Exception type the DIF header parser throws when it meets an unknown identifier line.
 */
using System;

namespace MelleVan.Ft.Domain.PBWin32
{
    public class IllegalDIFIdentifierException : Exception 
    {
        public IllegalDIFIdentifierException() 
        {
		}
	
        public IllegalDIFIdentifierException(string message) : base(message) 
        {
		}
    }
}

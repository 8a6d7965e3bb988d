/*
 * Exception type the DIF parser throws for malformed data or unexpected tokens.
 */
using System;

namespace MelleVan.Ft.Domain.PBWin32
{
    public class IllegalDIFFileException : Exception 
    {
        public IllegalDIFFileException() 
        {}
	
        public IllegalDIFFileException(string message) : base(message)
        {}
    }
}

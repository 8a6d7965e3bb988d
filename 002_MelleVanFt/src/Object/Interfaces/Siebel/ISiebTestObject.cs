/*
 * Contract for test objects that submit a named method, with or without arguments.
 */
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
    using System;
    using System.Runtime.CompilerServices;

    public interface ISiebTestObject
    {
        object Submit(string method);
        object Submit(string method, params object[] methodArguments);
    }
}

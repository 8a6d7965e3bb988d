// Stand-in for the Siebel client libraries: the global namespace "Siebel" that part 002 imports
// (SiebelObjectProxy.cs) and of which it uses nothing; one marker type makes the import resolve.
namespace Siebel { public sealed class NamespaceMarker { } }

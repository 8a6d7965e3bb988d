/*
 * COM interface, bound through IUnknown under a fixed GUID, for a provider that records, reports
 * the last captured info and submits calls. Objects are named by a string that can be resolved
 * from an HTML id or the root, and their contents and definitions come back as XML. Several
 * methods return an int and an error string.
 */
namespace MelleVan.Ft.Domain.Siebel
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// With InterfaceIsIUnknown, callers bind through the vtable only, so member order must match
    /// the native interface.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("7467462F-13EF-4bab-89E0-B0E29F1E03D1")]
    public interface ISiebelCASInfoProvider
    {
        int StartRecording(out string err);
        int StopRecording(out string err);
        bool IsRecording();
        string GetScreenDefinition(string casODS);
        void GetLastCASInfo(out string casODS, out string eventName, out object args);
        int Submit(string casODS, string method, object args, out object retVal, out string err);
        int GetObjectFromId(string htmlId, out string casODS, out string err);
        int GetRootObject(out string casODS, out string err);
        string GetLastError();
        bool IsDocumentComplete();
        void ClearCASInfo();
        void AttachCAS(int hWnd, string frmName);
        void DetachCAS(int hWnd, string frmName);
        object GetConnectedBrowser();
        int SetSubmitTimeout(int timeOut, out string errMsg);
        int GetObjectContents(int nMode, string casODS, out string casContentXML, out string errMsg);
        int GetObjectDefinitions(string ver, out string caseDefnXML, out string errMsg);
    }
}

namespace IWshRuntimeLibrary {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Interop interface 'IWshShell3', called late-bound through IDispatch, so only the dispatch
    /// id of each member used has to match.
    /// </summary>
    [ComImport()]
    [Guid("41904400-BE18-11D3-A28B-00104BD35090")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWshShell3 {
        
        /// <summary>
        /// Returns the shortcut object for the path; nothing is written until its Save.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1002)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateShortcut([In()] [MarshalAs(UnmanagedType.BStr)] string PathLink);
    }
    
    /// <summary>
    /// Interop coclass interface 'WshShell': new WshShell() creates the WshShellClass object.
    /// </summary>
    [ComImport()]
    [Guid("41904400-BE18-11D3-A28B-00104BD35090")]
    [CoClass(typeof(WshShellClass))]
    public interface WshShell : IWshShell3 {
    }
    
    /// <summary>
    /// Interop coclass 'WshShell' (Windows Script Host Shell Object).
    /// </summary>
    [ComImport()]
    [Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")]
    [ClassInterface(ClassInterfaceType.None)]
    public class WshShellClass {
    }
}

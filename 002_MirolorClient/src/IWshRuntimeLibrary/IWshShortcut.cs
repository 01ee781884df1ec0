/*
 * A COM interop view of a Windows Script Host shortcut object. Each member is reached through its
 * DispId, strings are marshalled as BSTR, and the TypeIdentifier attribute lets this interface
 * stand in for the same COM type declared elsewhere. Setting Description, TargetPath or
 * WorkingDirectory only changes the object in memory until Save is called.
 */
namespace IWshRuntimeLibrary {
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Interop interface 'IWshShortcut'
    /// </summary>
    [ComImport()]
    [Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [DefaultMember("FullName")]
    [TypeIdentifier()]
    public interface IWshShortcut {
        
        /// <summary>
        /// DispId 0 matches the DefaultMember attribute, so FullName is the object's default
        /// property.
        /// </summary>
        [DispId(0)]
        string FullName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0)]
            get;
        }
        
        [DispId(1001)]
        string Description {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1001)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1001)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The file or program that the shortcut opens.
        /// </summary>
        [DispId(1005)]
        string TargetPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1005)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1005)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The folder that the launched target starts in.
        /// </summary>
        [DispId(1007)]
        string WorkingDirectory {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1007)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1007)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Writes the shortcut file to disk; property changes made without this call are lost.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2001)]
        void Save();
    }
}

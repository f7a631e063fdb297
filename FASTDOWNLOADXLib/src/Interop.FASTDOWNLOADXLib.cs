/*
 * Declares the COM interop types that let managed code create and call a native download control
 * through IDispatch. Callers program against the FastDownloadX interface. Its CoClass attribute
 * makes `new FastDownloadX()` create a FastDownloadXClass, whose extern methods the runtime
 * forwards to the COM object by DispId. Downloads are addressed by an integer index passed to
 * GetDownInfo and RemoveTask. The event source interface declares no members, so no events can be
 * handled.
 */
namespace FASTDOWNLOADXLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _DFastDownloadXEvents_SinkHelper : _DFastDownloadXEvents {
        /// <summary>
        /// Connection-point cookie for this sink; it stays zero until code outside this class sets
        /// it.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Internal, so only code in this assembly can create sinks.
        /// </summary>
        internal _DFastDownloadXEvents_SinkHelper() {
            m_dwCookie = 0;
        }
    }

    /// <summary>
    /// ComImport with a Guid makes instantiation create the COM object registered under this CLSID;
    /// the extern methods have no managed body.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [Guid("A441923D-7422-411A-82F1-B7620F9919E8")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("FASTDOWNLOADXLib._DFastDownloadXEvents\0\0")]
    public class FastDownloadXClass : _DFastDownloadX, FastDownloadX, _DFastDownloadXEvents_Event {

        /// <summary>
        /// PreserveSig means the bool comes straight back from the control instead of being read as
        /// an HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern bool DownloadFile([MarshalAs(UnmanagedType.BStr)] string URL, [MarshalAs(UnmanagedType.BStr)] string File);

        /// <summary>
        /// Overwrites each ref argument with the state of the task at dwnindex, so the caller must
        /// pass initialized variables.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern bool GetDownInfo(int dwnindex, [MarshalAs(UnmanagedType.BStr)] ref string URL, [MarshalAs(UnmanagedType.BStr)] ref string path, [MarshalAs(UnmanagedType.BStr)] ref string File, ref float totalsize, ref float downsize, ref float etime, ref int downstate);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern int GetTaskNumber();

        /// <summary>
        /// Removes the single task at dwnindex; RemoveAllTask clears every task.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern bool RemoveTask(int dwnindex);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void RemoveAllTask();

        /// <summary>
        /// Passes the lic string to the control and returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern void SetRegister([MarshalAs(UnmanagedType.BStr)] string lic);
    }

    /// <summary>
    /// Uses the same IID as FastDownloadX, so both names reach the same dispinterface.
    /// </summary>
    [ComImport()]
    [Guid("CA2392D7-B788-4C24-9CBF-27D6EA6DA305")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DFastDownloadX {

        /// <summary>
        /// These DispIds must match the class's, because calls are dispatched by number, not by
        /// name.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        bool DownloadFile([MarshalAs(UnmanagedType.BStr)] string URL, [MarshalAs(UnmanagedType.BStr)] string File);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        bool GetDownInfo(int dwnindex, [MarshalAs(UnmanagedType.BStr)] ref string URL, [MarshalAs(UnmanagedType.BStr)] ref string path, [MarshalAs(UnmanagedType.BStr)] ref string File, ref float totalsize, ref float downsize, ref float etime, ref int downstate);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        int GetTaskNumber();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        bool RemoveTask(int dwnindex);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]
        void RemoveAllTask();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        void SetRegister([MarshalAs(UnmanagedType.BStr)] string lic);
    }

    [ComImport]
    [Guid("A3F2F947-DDDC-4631-8AC5-2904CB1C2E35")]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DFastDownloadXEvents {
    }

    [ComImport]
    [Guid("CA2392D7-B788-4C24-9CBF-27D6EA6DA305")]
    [CoClass(typeof(FastDownloadXClass))]
    public interface FastDownloadX : _DFastDownloadX, _DFastDownloadXEvents_Event {
    }

    /// <summary>
    /// ComEventInterface links the empty event interface to its provider type; ComVisible(false)
    /// keeps this interface out of COM exports.
    /// </summary>
    [ComEventInterface(typeof(_DFastDownloadXEvents), typeof(_DFastDownloadXEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _DFastDownloadXEvents_Event {
    }
}

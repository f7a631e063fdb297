// Stand-in for the host's part that COM plays on Windows: Mono's AxHost never creates an ActiveX
// control. Attach creates the stand-in registered for the CLSID that the control handed AxHost, puts it
// where GetOcx() reads it and calls the control's own AttachInterfaces; Detach clears it again, so
// Dispose works. CreateSink and DetachSink are left out: Mono's AxHost.ConnectionPointCookie throws
// from its constructor and again from its finalizer, which ends the process, and the control's event
// interface has no events to sink. Reflection on AxHost's private members (Mono's fields clsid and
// instance) belongs here and nowhere else.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FastDownloadXStubs
{
    public static class ComHost
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);
        // Where Mono's GetOcx() reads the control, and where its Dispose hands it to ReleaseComObject.
        static readonly FieldInfo Instance = typeof(AxHost).GetField("instance", Private);

        public static void Attach(AxHost control)
        {
            var clsid = (Guid)typeof(AxHost).GetField("clsid", Private).GetValue(control);
            if (clsid != typeof(FastDownloadXStandIn).GUID)
                throw new COMException("Class not registered: " + clsid.ToString("B"), REGDB_E_CLASSNOTREG);
            Instance.SetValue(control, new FastDownloadXStandIn());
            typeof(AxHost).GetMethod("AttachInterfaces", Private).Invoke(control, null);
        }

        public static void Detach(AxHost control)
        {
            Instance.SetValue(control, null);
        }
    }
}

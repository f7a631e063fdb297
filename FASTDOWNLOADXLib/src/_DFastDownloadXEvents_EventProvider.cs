namespace FASTDOWNLOADXLib
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    internal sealed class _DFastDownloadXEvents_EventProvider : _DFastDownloadXEvents_Event, IDisposable
    {
        /// <summary>
        /// Reference to the connection point container object.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// List containing references to the event sinks.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Reference to the connection point that manages our event sink connections.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            // The event interface ID is built from its 16 raw bytes and passed by reference to the
            // lookup.
            Guid TempGUID = new Guid(new byte[] { 71, 249, 242, 163, 220, 221, 49, 70, 138, 197, 41, 4, 203, 28, 46, 53 });
            m_ConnectionPointContainer.FindConnectionPoint(ref TempGUID, out m_ConnectionPoint);
            // If the lookup throws, this list is never created.
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        public _DFastDownloadXEvents_EventProvider(object ConnectionPointContainer)
        {
            // A wrong object type fails here with InvalidCastException. The connection point
            // lookup does not run in the constructor; it is left to Init.
            m_ConnectionPointContainer = (IConnectionPointContainer)ConnectionPointContainer;
        }

        public void Finalize()
        {
            // Without a connection point Init never ran, and there is nothing to unadvise.
            if (m_ConnectionPoint == null)
                return;
            foreach (_DFastDownloadXEvents_SinkHelper SinkHelper in m_aEventSinkHelpers)
                m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
        }

        public void Dispose()
        {
            Finalize();
            // Teardown has already run through Finalize, so the runtime is told not to run it
            // again.
            GC.SuppressFinalize(this);
        }
    }
}

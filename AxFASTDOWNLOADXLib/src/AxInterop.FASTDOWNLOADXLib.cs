/*
 * Hosts a COM ActiveX download control in Windows Forms. The AxHost base creates the control from
 * its class id, and AttachInterfaces casts it to the control's dispatch interface. Each public
 * method forwards to that interface after checking that it was obtained. CreateSink connects an
 * event object to the control's event interface, and DetachSink disconnects it. Exceptions in
 * these three overrides are caught and ignored, so a failed attach only appears later as
 * InvalidActiveXStateException.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using AxHost=System.Windows.Forms.AxHost;

namespace AxFASTDOWNLOADXLib
{
#pragma warning disable 0108

[AxHost.ClsidAttribute("{a441923d-7422-411a-82f1-b7620f9919e8}")]
[DesignTimeVisible(true)]
public class AxFastDownloadX : AxHost
{
    /// <summary>
    /// Stays null until AttachInterfaces succeeds, and every forwarding method throws while it is
    /// null.
    /// </summary>
    private FASTDOWNLOADXLib._DFastDownloadX  ocx           = null;
    private AxFastDownloadXEventMulticaster eventMulticaster    = null;
    /// <summary>
    /// Connection to the control's event interface, made in CreateSink and released in DetachSink.
    /// </summary>
    private AxHost.ConnectionPointCookie        cookie          = null;

    /// <summary>
    /// Passes the same class id as ClsidAttribute, and AxHost uses it to create the control.
    /// </summary>
    public AxFastDownloadX() : base("a441923d-7422-411a-82f1-b7620f9919e8")
    {
    }

    public virtual  bool DownloadFile(string url, string file)
    {
        if( ocx == null )
            throw new AxHost.InvalidActiveXStateException("DownloadFile", AxHost.ActiveXInvokeKind.MethodInvoke);
        return ocx.DownloadFile(url, file);
    }
    /// <summary>
    /// The task chosen by dwnindex reports its values through the ref parameters, and the bool
    /// result comes straight from the control.
    /// </summary>
    public virtual  bool GetDownInfo(int dwnindex, ref string url, ref string path, ref string file, ref float totalsize, ref float downsize, ref float etime, ref int downstate)
    {
        if( ocx == null )
            throw new AxHost.InvalidActiveXStateException("GetDownInfo", AxHost.ActiveXInvokeKind.MethodInvoke);
        return ocx.GetDownInfo(dwnindex, ref url, ref path, ref file, ref totalsize, ref downsize, ref etime, ref downstate);
    }
    public virtual  int GetTaskNumber()
    {
        if( ocx == null )
            throw new AxHost.InvalidActiveXStateException("GetTaskNumber", AxHost.ActiveXInvokeKind.MethodInvoke);
        return ocx.GetTaskNumber();
    }
    public virtual  bool RemoveTask(int dwnindex)
    {
        if( ocx == null )
            throw new AxHost.InvalidActiveXStateException("RemoveTask", AxHost.ActiveXInvokeKind.MethodInvoke);
        return ocx.RemoveTask(dwnindex);
    }
    public virtual  void RemoveAllTask()
    {
        if( ocx == null )
            throw new AxHost.InvalidActiveXStateException("RemoveAllTask", AxHost.ActiveXInvokeKind.MethodInvoke);
        ocx.RemoveAllTask();
    }
    public virtual  void SetRegister(string lic)
    {
        if( ocx == null )
            throw new AxHost.InvalidActiveXStateException("SetRegister"
        , AxHost.ActiveXInvokeKind.MethodInvoke);
        ocx.SetRegister(lic);
    }

    protected override  void CreateSink()
    {
        try 
        {
            eventMulticaster = new AxFastDownloadXEventMulticaster(this);
            // Registers the multicaster as the receiver of the control's events, which needs ocx
            // to be set first.
            cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(FASTDOWNLOADXLib._DFastDownloadXEvents));
        }
        catch (Exception)
	{
        }
    }

    protected override  void DetachSink()
    {
        try 
        {
            // When CreateSink never set cookie, the exception raised here is caught below.
            cookie.Disconnect();
        }
        catch (Exception)
	{
        }
    }

    protected override  void AttachInterfaces()
    {
        try 
        {
            ocx = (FASTDOWNLOADXLib._DFastDownloadX)GetOcx();
        }
        catch (Exception)
	{
        }

    }

}



    /// <summary>
    /// ClassInterfaceType.None exposes only the implemented event interface to COM.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxFastDownloadXEventMulticaster 
        : FASTDOWNLOADXLib._DFastDownloadXEvents
    {
            AxFastDownloadX parent;

        public AxFastDownloadXEventMulticaster(AxFastDownloadX parent) 
	{
            this.parent = parent;
        }
    }

#pragma warning restore 0108

}

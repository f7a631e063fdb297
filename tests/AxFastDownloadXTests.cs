using System.Windows.Forms;
using AxFASTDOWNLOADXLib;
using Xunit;

public class AxFastDownloadXTests
{
    [Fact]
    public void EveryMethodFailsClearlyWhileNoControlIsAttached()
    {
        using (var ax = new AxFastDownloadX())
        {
            string url = null, path = null, file = null;
            float totalsize = 0, downsize = 0, etime = 0;
            int downstate = 0;
            // The paths don't need to exist, because the call is expected to throw before it uses
            // them.
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => ax.DownloadFile("file:///tmp/a", "/tmp/b"));
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => ax.GetDownInfo(0, ref url, ref path, ref file, ref totalsize, ref downsize, ref etime, ref downstate));
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => ax.GetTaskNumber());
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => ax.RemoveTask(0));
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => ax.RemoveAllTask());
            Assert.Throws<AxHost.InvalidActiveXStateException>(() => ax.SetRegister("key"));
        }
    }
}

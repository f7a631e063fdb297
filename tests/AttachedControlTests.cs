using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using AxFASTDOWNLOADXLib;
using FastDownloadXStubs;
using Xunit;

public class AttachedControlTests : IDisposable
{
    readonly AxFastDownloadX ax = new AxFastDownloadX();
    /// <summary>
    /// A new GUID in "N" form gives each test instance a folder name that no other test uses.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    public AttachedControlTests()
    {
        ComHost.Attach(ax);
        Directory.CreateDirectory(folder);
    }

    public void Dispose()
    {
        // Detach runs before ax.Dispose, following the order that ComHost's comment requires.
        ComHost.Detach(ax);
        ax.Dispose();
        Directory.Delete(folder, true);
    }

    string Source(string name, int size)
    {
        var bytes = new byte[size];
        // Seeding Random with the size means the same size always gives the same bytes.
        new Random(size).NextBytes(bytes);
        File.WriteAllBytes(Path.Combine(folder, name), bytes);
        return Url(name);
    }

    string Url(string name)
    {
        return new Uri(Path.Combine(folder, name)).AbsoluteUri;
    }

    [Fact]
    public void DownloadCopiesItsSourceAndItsTaskReportsIt()
    {
        // The key is not expected to register, and the download must still work afterwards.
        ax.SetRegister("not a key");
        string url = Source("source.bin", 100000), target = Path.Combine(folder, "target.bin");
        Assert.True(ax.DownloadFile(url, target));

        string taskUrl = null, path = null, file = null;
        float totalsize = 0, downsize = 0, etime = 0;
        int downstate = 0;
        var clock = Stopwatch.StartNew();
        // Polls every 20 ms until task 0 leaves state 0, GetDownInfo fails, or 30 seconds pass.
        while (ax.GetDownInfo(0, ref taskUrl, ref path, ref file, ref totalsize, ref downsize, ref etime, ref downstate) && downstate == 0 && clock.Elapsed.TotalSeconds < 30)
            Thread.Sleep(20);
        // The values are compared as object arrays, so a single assertion shows every field that
        // differs. The path is expected as the folder, with the file name reported separately.
        Assert.Equal(new object[] { url, folder, "target.bin", 100000f, 100000f, 1 }, new object[] { taskUrl, path, file, totalsize, downsize, downstate });
        Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "source.bin")), File.ReadAllBytes(target));

        string untouched = "untouched";
        // With only one task, index 1 is out of range, so the call must return false and leave the
        // ref arguments as they were.
        Assert.False(ax.GetDownInfo(1, ref untouched, ref path, ref file, ref totalsize, ref downsize, ref etime, ref downstate));
        Assert.Equal("untouched", untouched);
    }

    [Fact]
    public void RemoveTaskMovesLaterTasksDownAndRemoveAllTaskEmptiesTheList()
    {
        // Neither source exists, so both downloads fail before they write: no removed task can write
        // into the folder while Dispose deletes it.
        string first = Url("first.bin"), second = Url("second.bin");
        ax.DownloadFile(first, Path.Combine(folder, "first.out"));
        ax.DownloadFile(second, Path.Combine(folder, "second.out"));

        Assert.True(ax.RemoveTask(0));
        string url = null, path = null, file = null;
        float totalsize = 0, downsize = 0, etime = 0;
        int downstate = 0;
        Assert.Equal(1, ax.GetTaskNumber());
        Assert.True(ax.GetDownInfo(0, ref url, ref path, ref file, ref totalsize, ref downsize, ref etime, ref downstate));
        // After RemoveTask(0), the second task has moved down to index 0.
        Assert.Equal(second, url);

        ax.RemoveAllTask();
        Assert.Equal(0, ax.GetTaskNumber());
    }
}

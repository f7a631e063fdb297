// Stand-in for the ActiveX download control (CLSID a441923d-7422-411a-82f1-b7620f9919e8), which can't
// be had here. It keeps the control's task list and downloads each task's URL through WebRequest in the
// background. It replaces the control's licence check, so SetRegister refuses every key.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

namespace FastDownloadXStubs
{
    [Guid("a441923d-7422-411a-82f1-b7620f9919e8")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FastDownloadXStandIn : FASTDOWNLOADXLib._DFastDownloadX
    {
        const int Downloading = 0, Done = 1, Failed = 2;

        class DownloadTask
        {
            public string URL, File;
            public long TotalSize, DownSize;
            public volatile int DownState = Downloading;
            public volatile bool Removed;
            public readonly Stopwatch Clock = Stopwatch.StartNew();
        }

        readonly List<DownloadTask> tasks = new List<DownloadTask>();

        public bool DownloadFile(string URL, string File)
        {
            Uri uri;
            if (!Uri.TryCreate(URL, UriKind.Absolute, out uri) || string.IsNullOrEmpty(File))
                return false;
            var task = new DownloadTask { URL = URL, File = Path.GetFullPath(File) };
            lock (tasks)
                tasks.Add(task);
            ThreadPool.QueueUserWorkItem(_ => Download(task, uri));
            return true;
        }

        static void Download(DownloadTask task, Uri uri)
        {
            int state = Failed;
            try
            {
                using (var response = WebRequest.Create(uri).GetResponse())
                using (var input = response.GetResponseStream())
                using (var output = System.IO.File.Create(task.File))
                {
                    Interlocked.Exchange(ref task.TotalSize, response.ContentLength);
                    var buffer = new byte[8192];
                    int read;
                    while (!task.Removed && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        Interlocked.Add(ref task.DownSize, read);
                    }
                }
                if (!task.Removed)
                    state = Done;
            }
            catch (Exception)
            {
            }
            task.Clock.Stop();
            task.DownState = state;
        }

        public bool GetDownInfo(int dwnindex, ref string URL, ref string path, ref string File, ref float totalsize, ref float downsize, ref float etime, ref int downstate)
        {
            DownloadTask task;
            lock (tasks)
            {
                if (dwnindex < 0 || dwnindex >= tasks.Count)
                    return false;
                task = tasks[dwnindex];
            }
            URL = task.URL;
            path = Path.GetDirectoryName(task.File);
            File = Path.GetFileName(task.File);
            totalsize = Interlocked.Read(ref task.TotalSize);
            downsize = Interlocked.Read(ref task.DownSize);
            etime = (float)task.Clock.Elapsed.TotalSeconds;
            downstate = task.DownState;
            return true;
        }

        public int GetTaskNumber()
        {
            lock (tasks)
                return tasks.Count;
        }

        public bool RemoveTask(int dwnindex)
        {
            lock (tasks)
            {
                if (dwnindex < 0 || dwnindex >= tasks.Count)
                    return false;
                tasks[dwnindex].Removed = true;
                tasks.RemoveAt(dwnindex);
                return true;
            }
        }

        public void RemoveAllTask()
        {
            lock (tasks)
            {
                foreach (var task in tasks)
                    task.Removed = true;
                tasks.Clear();
            }
        }

        public void SetRegister(string lic)
        {
            // No key registers with the stand-in: nothing changes.
        }
    }
}

/*
 * Runs the download control from the command line: it attaches the control, optionally passes a
 * licence key, and queues one download per URL and file pair. It then polls the task list until no
 * task reports state 0 and prints each task's details. Finally it removes the first task and then
 * all tasks, and detaches the control before the using block disposes it. ComHost.Attach has to
 * come before any call to the control, because calls on a control that is not attached throw.
 */
using System;
using System.Threading;
using AxFASTDOWNLOADXLib;
using FastDownloadXStubs;

// Usage: Example.exe [--key LICENCE] URL FILE [URL FILE ...]
static class Program
{
    static void Main(string[] args)
    {
        using (var ax = new AxFastDownloadX())
        {
            ComHost.Attach(ax);
            int first = 0;
            // The length check makes sure args[1] exists before it is read as the key.
            if (args.Length > 1 && args[0] == "--key")
            {
                ax.SetRegister(args[1]);
                first = 2;
            }
            // Arguments are taken in pairs, and a trailing URL with no file after it is skipped;
            // for example "--key K u" gives first = 2, and since 2 + 1 < 3 fails, nothing is
            // queued.
            for (int i = first; i + 1 < args.Length; i += 2)
                Console.WriteLine("DownloadFile(\"{0}\", \"{1}\"): {2}", args[i], args[i + 1], ax.DownloadFile(args[i], args[i + 1]));

            string url = null, path = null, file = null;
            float totalsize = 0, downsize = 0, etime = 0;
            int downstate = 0;
            bool downloading = true;
            while (downloading)
            {
                Thread.Sleep(100);
                // Each pass assumes that all work is finished until some task reports state 0.
                // With no tasks, the loop sleeps once and ends.
                downloading = false;
                for (int i = 0; i < ax.GetTaskNumber(); i++)
                    if (ax.GetDownInfo(i, ref url, ref path, ref file, ref totalsize, ref downsize, ref etime, ref downstate) && downstate == 0)
                        downloading = true;
            }
            for (int i = 0; i < ax.GetTaskNumber(); i++)
            {
                ax.GetDownInfo(i, ref url, ref path, ref file, ref totalsize, ref downsize, ref etime, ref downstate);
                Console.WriteLine("task {0}: {1} -> {2} {3}, {4} of {5} bytes in {6:0.000} s, {7}",
                    i, url, path, file, downsize, totalsize, etime, new[] { "downloading", "done", "failed" }[downstate]);
            }
            // The arguments are evaluated left to right, so the task count shown is taken after
            // the removal. With no tasks, RemoveTask(0) gives false.
            Console.WriteLine("RemoveTask(0): {0}, tasks left: {1}", ax.RemoveTask(0), ax.GetTaskNumber());
            ax.RemoveAllTask();
            Console.WriteLine("RemoveAllTask: tasks left: {0}", ax.GetTaskNumber());
            ComHost.Detach(ax);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.IO;
namespace renteBex.Interface
{
    /// <summary>
    /// Waits for the named event that the renteBex.UI process signals when it has
    /// finished processing a file passed through renteBexRemoteServer.ProcessFile,
    /// and reads the result from a temporary file.
    /// </summary>
    internal class Waiter
    {
        public bool Cancelled { get; private set; }
        public string ErrorMessage { get; private set; }
        public bool Successful { get; private set; }
        public string EventName { get; private set; }
        public int Id { get; private set; }
        public string FileName { get; private set; }
        private renteBexRemoteServer remoteServer;

        /// <summary>
        /// Shared by all server instances and accessed both from caller threads and from the waiter
        /// thread, under a lock on the list itself.
        /// </summary>
        private static List<Waiter> items = new List<Waiter>();
        private static Thread thread = null;
        public Waiter(int id, string fileName, renteBexRemoteServer remoteServer, bool addToList)
        {
            Id = id;
            FileName = fileName;
            this.remoteServer = remoteServer;
            using (var currentProcess = Process.GetCurrentProcess())
            {
                // The name combines session and job id, for example "renteBexNETAPI_2_17", and
                // must match the name the UI process creates, since the result file is found by
                // the same name.
                EventName = string.Format("renteBexNETAPI_{0}_{1}", currentProcess.SessionId, Id);
            }
            if (addToList) lock (items) items.Add(this);
        }
        /// <summary>
        /// Waits for the processing to finish.
        /// </summary>
        /// <returns><c>true</c> if the event was signalled within the timeout.</returns>
        public bool Wait(int timeout = 10)
        {
            try
            {
                System.Threading.EventWaitHandle e = null;
                // Until the UI process creates the event this returns false, which means "not
                // finished yet"; the waiter stays queued.
                if (System.Threading.EventWaitHandle.TryOpenExisting(EventName, out e))
                {
                    try
                    {
                        if (e.WaitOne(timeout))
                        {
                            try
                            {
                                // The result file must hold exactly three lines: success flag,
                                // error message and cancelled flag. Any other line count is
                                // reported as an unknown error; an unreadable file leaves the
                                // previous values, and completion still counts as true.
                                var lines = File.ReadAllLines(Path.Combine(Path.GetTempPath(), EventName + ".tmp"));
                                if (lines.Length == 3)
                                {
                                    Successful = lines[0].ToLower() == "true";
                                    ErrorMessage = lines[1];
                                    Cancelled = lines[2].ToLower() == "true";
                                }
                                else
                                {
                                    Successful = false;
                                    Cancelled = false;
                                    ErrorMessage = "Unknow error.";
                                }
                            }
                            catch
                            {
                            }
                            return true;
                        }
                        else return false;
                    }
                    catch
                    {
                        return false;
                    }
                    finally
                    {
                        try
                        {
                            e.Close();
                        }
                        catch
                        {
                        }
                    }
                }
                else return false;
            }
            catch
            {
                return false;
            }
        }
        public void Signal()
        {
            try
            {
                remoteServer.FireProcessingFinished(new renteBexRemoteServerEventArgs()
                {
                    Id = Id,
                    FileName = FileName,
                    Cancelled = Cancelled,
                    ErrorMessage = ErrorMessage,
                    Successful = Successful
                });
            }
            catch
            {
            }
        }
        internal static void CheckWaiters()
        {
            while (true)
            {
                try
                {
                    // Iterating backwards lets finished entries be removed by index without
                    // skipping the next one. Other threads only append, so the indexes below stay
                    // valid; the lock is held for each access, not while waiting or signalling.
                    for (int n = items.Count - 1; n >= 0; n--)
                    {
                        Waiter waiter;
                        lock (items) waiter = items[n];
                        if (waiter.Wait(10))
                        {
                            waiter.Signal();
                            lock (items) items.RemoveAt(n);
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                    break;
                }
                catch
                {
                }
                finally
                {
                    try
                    {
                        // Sleep sits in finally so the loop never spins without pausing; with each
                        // wait of up to 10 ms, a pass over the queue runs about every 10 ms or
                        // more.
                        Thread.Sleep(10);
                    }
                    catch { }
                }
            }
        }
        internal static void StartupWaiter()
        {
            if (thread != null) return; // already started
            thread = new Thread(new ThreadStart(CheckWaiters));
            thread.IsBackground = true;
            // The thread is a background thread, so it never keeps the host process alive.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }
    }
}

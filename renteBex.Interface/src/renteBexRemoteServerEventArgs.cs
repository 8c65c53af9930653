/*
 * Carries one file job's outcome to ProcessingFinished handlers; the internal setters mean only
 * this library fills them.
 */
using System;
namespace renteBex.Interface
{
    public class renteBexRemoteServerEventArgs : EventArgs
    {
        public string FileName { get; internal set; }
        public int Id { get; internal set; }
        public bool Cancelled { get; internal set; }
        public string ErrorMessage { get; internal set; }
        public bool Successful { get; internal set; }
    }
}

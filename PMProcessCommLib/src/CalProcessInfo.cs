/*
 * Carries the host's process id, window handle and work id; a process id of -1000 counts as
 * invalid.
 */
namespace PMProcessCommLib
{
    public class CalProcessInfo
    {
        public int ProcessId { get; set; }
        public int ProcessHWnd { get; set; }
        public int WorkId { get; set; }

        private bool IsValidProcessID()
        {
            if (-1000 == ProcessId)
            {
                return false;
            }

            return true;
        }
    }
}

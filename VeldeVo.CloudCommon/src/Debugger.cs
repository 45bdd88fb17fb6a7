/*
 * Sends a message to an attached debugger along with the method names on the current call stack,
 * then logs it as an error through PmLog; the one-argument form uses the message as its own
 * category.
 */
using System;
using VeldeVo.Log;

namespace VeldeVo.CloudCommon
{
    public class Debugger
    {
        public static void Log(string msg, string header, Type type)
        {
            System.Diagnostics.Debugger.Log(1111, header, msg);
            // The trace starts at this Log method, so its own name is the first frame written.
            var st = new System.Diagnostics.StackTrace();
            var stackFrames = st.GetFrames();
            if (stackFrames != null)
                foreach (var frame in stackFrames)
                {
                    System.Diagnostics.Debugger.Log(1111, header, string.Format("{0}", frame.GetMethod().Name));
                }

            PmLog.Instance.Error(type, new System.Exception(msg));
        }

        public static void Log(string msg)
        {
            Log(msg, msg, typeof(Debugger));
        }

    }


}

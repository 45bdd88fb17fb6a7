/*
 * Runs an action and discards any exception it throws, so the caller gets no failure signal.
 */
using System;

namespace VeldeVo.CloudCommon
{
    /// <summary>
    ///     尝试执行辅助类
    /// </summary>
    public static class TryRunHelper
    {
        public static void TryRun(Action action)
        {
            try
            {
                action.Invoke();
            }
            catch
            {
            }
        }
    }
}

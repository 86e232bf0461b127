/*
 * Keeps a thread-pool wait registered on an event that is never signalled, so an empty callback
 * runs every 500 ms on a pool thread.
 */
using System.Runtime.CompilerServices;
using System.Threading;

namespace TALBEREN.Application.ToolWcfService.Common
{
    public class CommonTool
    {
        /// <summary>
        /// 解决请求速度慢
        /// </summary>
        private static ManualResetEvent s_dummyEvent;
        private static RegisteredWaitHandle s_registeredWait;

        public static void DoWorkaround()
        {
            s_dummyEvent = new ManualResetEvent(initialState: false);
            // Because executeOnlyOnce is false, the 500 ms timeout repeats indefinitely; the
            // returned handle stays referenced in a static field.
            s_registeredWait = ThreadPool.RegisterWaitForSingleObject(
                s_dummyEvent, (s, timeElapsed) => { return; }, null, 500, false);
        }
    }
}

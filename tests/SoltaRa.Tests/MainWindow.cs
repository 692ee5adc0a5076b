using System.Collections.Concurrent;
using System.Threading;

namespace SoltaRa
{
    /// <summary>
    /// MainWindow 中 PdfConvertFile 调用的部分（WPF 在此无法运行）：按 seq 记录回调
    /// </summary>
    public class MainWindow
    {
        public string docFormat = "doc";

        private ConcurrentDictionary<int, string> callbacks = new ConcurrentDictionary<int, string>();

        public void CallBackUIConvertStart(int taskID)
        {
        }

        /// <summary>
        /// Only finish and failed record a result, so a start callback alone never ends
        /// WaitForCallBack.
        /// </summary>
        public void CallBackUIConvertFinsh(int taskID)
        {
            callbacks[taskID] = "finish";
        }

        public void CallBackUIConvertFailed(int taskID)
        {
            callbacks[taskID] = "failed";
        }

        public string WaitForCallBack(int taskID)
        {
            // Waits at most 30000 ms. On timeout nothing is stored, so TryGetValue leaves result
            // null and null is returned.
            SpinWait.SpinUntil(() => callbacks.ContainsKey(taskID), 30000);
            string result;
            callbacks.TryGetValue(taskID, out result);
            return result;
        }
    }
}

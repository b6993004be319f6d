using System.Threading;
using System.Windows.Forms;
using SelviBex.Services.Properties;
using SelviBex.Services;

namespace SelviBex.Download.Initializer
{
    /// <summary>
    /// dùng để quản lý các task để xử lý quá trình khởi động
    /// </summary>
    public abstract class AbstractInitTask
    {
        /// <summary>
        /// Tên file lưu dữ liệu
        /// </summary>
        public static string DataFileName = "info.xml";

        /// <summary>
        /// Cờ cho biết đã hoàn thành hay chưa
        /// </summary>
        private AutoResetEvent completedEvent = null;

        /// <summary>
        /// Đối tượng chứa kết quả trả về
        /// </summary>
        protected object resultObj;

        private IAsyncTaskContainer initManager;

        /// <summary>
        /// Nội dung của job
        /// </summary>
        protected abstract void JobContent();
        /// <summary>
        /// Runs the job, then signals CompletedEvent if one was assigned. The signal comes only
        /// after JobContent returns, so an exception from JobContent leaves the event unset.
        /// </summary>
        public void Invoke()
        {
            // thực thi load
            JobContent();

            // đánh dấu hoàn thành
            if (completedEvent != null)
            {
                completedEvent.Set();
            }
        }


        /// <summary>
        /// Gán và lấy InitManager
        /// </summary>
        public IAsyncTaskContainer InitManager
        {
            get { return initManager; }
            set { initManager = value; }
        }

        /// <summary>
        /// Trả về kết quả dữ liệu
        /// </summary>
        public object ResultObject
        {
            // Holds whatever a subclass stored in resultObj; it stays null until a subclass sets
            // it.
            get { return resultObj; }
        }

        /// <summary>
        /// Gán và lấy CompletedEvent
        /// </summary>
        public AutoResetEvent CompletedEvent
        {
            get { return completedEvent; }
            set { completedEvent = value; }
        }
    }
}

/*
 * Base for commands: each subclass supplies CommandBody and a Family key, and callers run that
 * body either on the calling thread with Execute or without waiting with ExecuteAsync.
 */
namespace SelviBex.Command
{
    abstract internal class CommandBase
    {
        abstract public void CommandBody(object sender, params object[] paras);

        /// <summary>
        /// 异步执行
        /// </summary>
        public void ExecuteAsync(object sender, params object[] paras)
        {
            //通过委托 异步执行
            System.Threading.ThreadStart eventProcess = new System.Threading.ThreadStart(() =>
            {
                CommandBody(sender, paras);
                return;
            });
            // Starts the delegate asynchronously and returns at once, with no callback or state,
            // so the caller gets no signal when the body finishes.
            eventProcess.BeginInvoke(null, null);
        }

        /// <summary>
        /// 同步执行
        /// </summary>
        public void Execute(object sender, params object[] paras)
        {
            CommandBody(sender, paras);
            return;
        }

        /// <summary>
        /// 命令服务类型
        /// </summary>
        abstract public CommandFamily Family { get; }
    }
}

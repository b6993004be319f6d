/*
 * A command whose body does nothing; CommandManager returns it for any family with no registered
 * command.
 */
namespace SelviBex.Command
{
    /// <summary>
    /// 没有任何操作命令
    /// </summary>
    class EmptyCommand:CommandBase
    {
        public override CommandFamily Family
        {
            get { return CommandFamily.Command_Empty; }
        }

        /// <summary>
        /// 空命令
        /// </summary>
        public override void CommandBody(object sender, params object[] paras)
        {
            //什么也不做。
            return;
        }
    }
}

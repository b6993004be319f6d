namespace SelviBex.Command
{
    /// <summary>
    /// 命令服务类型
    /// </summary>
    public enum CommandFamily
    {
        /// <summary>
        /// Being first, Command_Empty is the enum's default value (0).
        /// </summary>
        Command_Empty,
        Command_RunNode,
        Command_RunTree
    }
}

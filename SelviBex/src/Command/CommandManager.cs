/*
 * Keeps one shared instance of each command per family. The static constructor finds and registers
 * every CommandBase subclass in this assembly before first use, and GetCommand then returns that
 * instance or an empty command.
 */
using System;
using System.Collections.Generic;

namespace SelviBex.Command
{
    /// <summary>
    /// 命令管理器
    /// </summary>
    class CommandManager
    {
        /// <summary>
        /// 保存所有的命令服务对象
        /// </summary>
        private static Dictionary<CommandFamily, CommandBase> commandlist = new Dictionary<CommandFamily, CommandBase>();

        /// <summary>
        /// 空命令服务
        /// </summary>
        static private CommandBase emptyCommand = new EmptyCommand();

        /// <summary>
        /// Field initializers run before this body, so commandlist already exists when registration
        /// starts.
        /// </summary>
        static CommandManager()
        {
            //从程序集中通过反射的方式查询出所有继承自CommandBase的命令服务
            //并注册到commandlist集合中。
            LoadCommandFromAssembly();
        }

        /// <summary>
        /// 通过加载当前程序集中的类，装载命令模块
        /// </summary>
        private static void LoadCommandFromAssembly()
        {
            //装载当前程序集中继承自CommandBase的所有命令
            foreach (Type type in System.Reflection.Assembly.GetExecutingAssembly().GetTypes())
            {
                if (type.IsSubclassOf(typeof(CommandBase)))
                {
                    // Activator.CreateInstance needs a parameterless constructor; EmptyCommand
                    // itself is found and registered here under Command_Empty.
                    CommandBase command =
                        Activator.CreateInstance(type) as CommandBase;
                    if (command != null)
                    {
                        RegisteCommand(command);
                    }
                }
            }
        }

        /// <summary>
        /// 查找制定服务类型对应的命令对象（单例模式）
        /// </summary>
        static internal CommandBase GetCommand(CommandFamily Family)
        {
            // An unknown family, for example one no class claims, yields the shared EmptyCommand,
            // so callers never get null.
            if (commandlist.ContainsKey(Family))
                return commandlist[Family];
            return emptyCommand;
        }

        /// <summary>
        /// 注册命令
        /// </summary>
        static internal void RegisteCommand(CommandBase command)
        {
            // The first command registered for a family wins, and later duplicates are silently
            // ignored.
            if (!commandlist.ContainsKey(command.Family))
            {
                commandlist.Add(command.Family, command);
            }
        }
    }
}

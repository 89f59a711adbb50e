using System.Windows.Input;

namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// 提供快捷消息的接口。
    /// </summary>
    public interface IShortcutMessage
    {
        /// <summary>
        /// 获取快捷消息名称。
        /// </summary>
        string Name { get; }

        /// <summary>
        /// 获取快捷消息的描述信息。
        /// </summary>
        string Description { get; }

        /// <summary>
        /// 获取快捷消息的命令。
        /// </summary>
        ICommand Command { get; }

        /// <summary>
        /// 快捷消息执行的操作。
        /// </summary>
        void Action();
    }
}

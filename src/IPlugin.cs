using System;

namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// 提供插件的基本操作接口。
    /// </summary>
    public interface IPlugin : IDisposable, IEventHandler
    {
        /// <summary>
        /// 获取事件处理器标识符。
        /// </summary>
        string Id { get; }
    }
}

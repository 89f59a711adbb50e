using System;

namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// 提供插件事件处理器管理器的接口.
    /// </summary>
    public interface IPluginEventManager : IDisposable
    {
        /// <summary>
        /// 引发指定的插件事件。
        /// </summary>
        /// <param name="sender">事件调用者对象。</param>
        /// <param name="e">包含触发的插件事件的参数。</param>
        void RaiseEvent(object sender, PluginEvent e);

        /// <summary>
        /// 将插件事件绑定到指定的事件处理器上。
        /// </summary>
        /// <param name="handler">指定的事件处理器。</param>
        /// <param name="name">指定的插件事件名称。</param>
        void RegisterEvent(IEventHandler handler, string name);

        /// <summary>
        /// 解除指定事件处理器与插件事件的绑定。
        /// </summary>
        /// <param name="handler">指定的事件处理器。</param>
        /// <param name="name">指定的插件事件名称。</param>
        void ReleaseEvent(IEventHandler handler, string name);

        /// <summary>
        /// 解除指定的事件处理器与所有插件事件间的绑定。
        /// </summary>
        /// <param name="handler">指定的事件处理器。</param>
        void ReleaseEventHandler(IEventHandler handler);
    }
}

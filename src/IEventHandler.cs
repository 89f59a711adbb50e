namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// 提供与事件处理相关的全部操作接口。
    /// </summary>
    public interface IEventHandler
    {
        /// <summary>
        /// 事件处理器处理事件的方式。
        /// </summary>
        /// <param name="sender">对事件调用者的引用。</param>
        /// <param name="e">包含触发事件的参数。</param>
        void NotifyEvent(IPluginInfo sender, PluginEvent e);
    }
}

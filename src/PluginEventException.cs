using System;

namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// 表示当事件处理期间发生错误时引发的异常。
    /// </summary>
    public class PluginEventException : Exception
    {
        /// <summary>
        /// Event that was being handled when the error occurred; stays null when the parameterless
        /// or message-only constructor is used.
        /// </summary>
        private PluginEvent pluginEvent;

        /// <summary>
        /// 初始化<see cref="PluginEventException"/>类的新实例。
        /// </summary>
        public PluginEventException()
        {
        }

        /// <summary>
        /// 初始化<see cref="PluginEventException"/>类的新实例，该实例带有错误消息。
        /// </summary>
        /// <param name="message">说明异常原因的消息。</param>
        public PluginEventException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// 初始化<see cref="PluginEventException"/>类的新实例，该实例带有错误消息和引发该异常的插件事件对象。
        /// </summary>
        /// <param name="message">说明异常原因的消息。</param>
        /// <param name="e">发生异常的插件事件对象。</param>
        public PluginEventException(string message, PluginEvent e)
            : this(message)
        {
            // This overload chains through the message-only constructor, so InnerException stays
            // null and only the event is recorded.
            this.pluginEvent = e;
        }

        /// <summary>
        /// 初始化<see cref="PluginEventException"/>类的新实例，该实例带有错误消息、引发该异常的插件事件对象以及导致当前异常发生的异常。
        /// </summary>
        /// <param name="message">说明异常原因的消息。</param>
        /// <param name="e">发生异常的插件事件对象。</param>
        /// <param name="ex">引发的内部异常。</param>
        public PluginEventException(string message, PluginEvent e, Exception ex)
            : base(message, ex)
        {
            // The cause goes to the base exception, so InnerException keeps the original error and
            // its stack trace alongside the event.
            this.pluginEvent = e;
        }
    }
}

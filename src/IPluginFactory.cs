using System;

namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// 提供插件工厂的接口，用以创建实现<see cref="IPlugin"/>接口的实例。
    /// </summary>
    public interface IPluginFactory : IDisposable, IPluginInfo
    {
        /// <summary>
        /// 创建新的插件实例。
        /// </summary>
        /// <param name="id">新创建插件的唯一标识符。</param>
        /// <returns>表示实现<see cref="IPlugin"/>接口的实例。</returns>
        IPlugin Create(string id);
    }
}

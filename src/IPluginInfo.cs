using System.Drawing;

namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// 提供插件信息的接口。
    /// </summary>
    public interface IPluginInfo
    {
        /// <summary>
        /// 获取插件名称标识符。
        /// </summary>
        string Name { get; }

        /// <summary>
        /// 获取插件标题的信息。
        /// </summary>
        string Title { get; }

        /// <summary>
        /// 获取插件的描述信息。
        /// </summary>
        string Description { get; }

        /// <summary>
        /// 获取插件的图标。
        /// </summary>
        Bitmap Icon { get; }

        /// <summary>
        /// 获取插件的版本号。
        /// </summary>
        string Version { get; }

        /// <summary>
        /// 获取插件依赖的其他插件名称标识符的集合。
        /// </summary>
        PluginDependence[] Dependencies { get; }
    }
}

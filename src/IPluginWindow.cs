using System.ComponentModel.Composition;
using System.Windows.Media.Imaging;

namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// 提供插件窗口信息和基本操作的接口。
    /// </summary>
    [InheritedExport]
    public interface IPluginWindow
    {
        /// <summary>
        /// 获取窗口标题。
        /// </summary>
        string Title { get; }

        /// <summary>
        /// 获取窗口的描述信息。
        /// </summary>
        string Description { get; }

        /// <summary>
        /// 获取窗口的图标。
        /// </summary>
        BitmapSource Icon { get; }

        /// <summary>
        /// 获取或设置窗口是否可见。
        /// </summary>
        bool IsWindowVisible { get; set; }

        /// <summary>
        /// 获取窗口是否可关闭。
        /// </summary>
        bool CanUserClose { get; }

        /// <summary>
        /// 获取窗口是否可停靠或切换布局方式。
        /// </summary>
        bool CanFloat { get; }
    }
}

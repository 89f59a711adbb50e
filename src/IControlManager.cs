using System.Windows.Controls;

namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// 提供对客户端窗口和菜单控件进行操作的接口。
    /// </summary>
    public interface IControlManager
    {
        /// <summary>
        /// 更改指定插件窗口的显示状态。
        /// </summary>
        /// <param name="window">对插件窗口的引用。</param>
        /// <param name="show">是否要显示插件窗口。</param>
        void ChangeWindowVisibility(IPluginWindow window, bool show = false);

        /// <summary>
        /// 将所有开放的窗口重置默认状态。
        /// </summary>
        void ResetWindows();

        /// <summary>
        /// 获取包含指定插件菜单信息的类型。
        /// </summary>
        /// <param name="type"><see cref="System.Type"/>类型对象。</param>
        /// <returns>如果指定菜单类型所包含的信息存在，则返回指定信息；否则返回null。</returns>
        MenuControl GetMenuControl(System.Type type);

        /// <summary>
        /// 获取可保存指定类型菜单按钮的控件。
        /// </summary>
        /// <param name="parent">菜单按钮。</param>
        /// <returns>如果存在该菜单类型，则返回指定控件；否则返回null。</returns>
        ItemsControl GetRibbonParentControl(MenuControl parent);

        /// <summary>
        /// 获取客户端指定路径的控件
        /// </summary>
        /// <param name="path">控件路径</param>
        /// <returns>如果存在指定的路径控件，则返回指定控件；否则返回null。</returns>
        Control GetRibbonControl(string path);
    }
}

using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// 提供插件属性列表的接口。
    /// </summary>
    [InheritedExport]
    public interface IPluginProperties : INotifyPropertyChanged, System.ICloneable
    {
        /// <summary>
        /// 获取插件信息。
        /// </summary>
        /// <returns>对<see cref="IPluginInfo"/>接口的引用。</returns>
        IPluginInfo GetPluginInfo();

        /// <summary>
        /// 获取包含插件属性列表的用户控件。该控件应包含支持布局功能的控件。
        /// </summary>
        /// <returns>实现业务逻辑的用户控件。</returns>
        UserControl GetControl();

        /// <summary>
        /// 更新属性列表值。
        /// </summary>
        void Update();

        /// <summary>
        /// 更新属性列表值。
        /// </summary>
        /// <param name="obj">对属性列表的引用。</param>
        void Update(object obj);
    }
}

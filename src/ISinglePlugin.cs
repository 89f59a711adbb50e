using System.ComponentModel.Composition;

namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// 提供单个插件的接口，目录中实现该接口的插件均被导出。
    /// </summary>
    [InheritedExport]
    public interface ISinglePlugin : IPlugin, IPluginInfo, IPartImportsSatisfiedNotification
    {
    }
}

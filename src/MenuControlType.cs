namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// 指示菜单控制项的类型。
    /// </summary>
    public enum MenuControlType
    {
        /// <summary>
        /// 所有菜单按钮位置。
        /// </summary>
        Menu = 0,

        /// <summary>
        /// 快速访问菜单按钮位置。
        /// </summary>
        QuickAccessToolBar = 1,

        /// <summary>
        /// 应用菜单按钮位置。
        /// </summary>
        ApplicationMenu = 2,

        /// <summary>
        /// 工具条菜单按钮位置。
        /// </summary>
        ToolBar = 3,

        /// <summary>
        /// 应用文件导出菜单按钮位置。
        /// </summary>
        ApplicationExportMenu,

        /// <summary>
        /// 应用到港设置菜单按钮位置。
        /// </summary>
        ApplicationArrivalSettingsMenu,

        /// <summary>
        /// 应用船舶设置菜单按钮位置。
        /// </summary>
        ApplicationShipSettingsMenu,

        /// <summary>
        /// 应用AIS设置菜单按钮位置。
        /// </summary>
        ApplicationAisSettingsMenu,
    }
}

namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// 表示菜单控制项注册信息。
    /// </summary>
    public struct MenuControlRegistration
    {
        /// <summary>
        /// 指定控件的路径。
        /// </summary>
        public string Path;

        /// <summary>
        /// 指定控件插入到父控件中的索引。
        /// </summary>
        public int Index;

        /// <summary>
        /// 指定插入控件的菜单类型。
        /// </summary>
        public MenuControlType MenuType;
    }
}

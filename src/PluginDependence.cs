namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// Represents dependency of the plug-in
    /// </summary>
    public class PluginDependence
    {
        string name;
        string version;

        /// <summary>
        /// Internal, so only this assembly can create dependencies.
        /// </summary>
        internal PluginDependence(string name, string version)
        {
            this.name = name;
            this.version = version;
        }
    }
}

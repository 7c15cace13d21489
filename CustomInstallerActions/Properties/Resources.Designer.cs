namespace CustomInstallerActions.Properties
{
    using System.Resources;

    /// <summary>
    /// Typed access to Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static readonly ResourceManager resourceMan = new ResourceManager("CustomInstallerActions.Properties.Resources", typeof(Resources).Assembly);

        internal static string File_Extensions
        {
            get { return resourceMan.GetString("File_Extensions"); }
        }
    }
}

namespace QuameRo.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// Typed access to Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static readonly ResourceManager resourceMan = new ResourceManager("QuameRo.Properties.Resources", typeof(Resources).Assembly);

        internal static string hash_key
        {
            get { return resourceMan.GetString("hash_key"); }
        }

        internal static Bitmap _lock
        {
            get { return (Bitmap)resourceMan.GetObject("lock"); }
        }

        internal static Bitmap facebook
        {
            get { return (Bitmap)resourceMan.GetObject("facebook"); }
        }
    }
}

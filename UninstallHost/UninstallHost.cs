// Example host for the installer's Uninstall. Mono's installutil /uninstall runs Install again
// instead, so this creates the installer class and calls its Uninstall.
using CustomInstallerActions;

static class UninstallHost
{
    static void Main()
    {
        new ScreenDASH().Uninstall(null);
    }
}

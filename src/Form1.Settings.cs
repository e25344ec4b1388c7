using Microsoft.Win32;

public partial class Form1
{
    // Key under HKEY_CURRENT_USER that holds the saved settings; a test may point it elsewhere.
    public static string RegistryRoot = @"Software\DPRSInterface";

    // The settings key. Read-only gives null when nothing was saved; writable creates it.
    internal static RegistryKey GetRegParamsKey(bool writable)
    {
        return OpenKey(RegistryRoot, writable);
    }

    // The user's own settings (UseChecksum). A subkey of the settings key, so saving it also makes
    // the settings key exist, which the constructor needs before it reads this one.
    internal static RegistryKey GetUserRegParamsKey(bool writable)
    {
        return OpenKey(RegistryRoot + @"\User", writable);
    }

    private static RegistryKey OpenKey(string name, bool writable)
    {
        return writable ? Registry.CurrentUser.CreateSubKey(name) : Registry.CurrentUser.OpenSubKey(name, false);
    }
}

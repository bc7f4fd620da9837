/*
 * Flag values follow the Windows registry access rights, including the WOW64 flags that pick the
 * 64-bit or 32-bit registry view.
 */
namespace Read64bitRegistryFrom32bitApp
{
    /// <summary>
    /// Registry access mask
    /// </summary>
    public enum RegSAM
    {
        QueryValue = 0x0001,
        SetValue = 0x0002,
        CreateSubKey = 0x0004,
        EnumerateSubKeys = 0x0008,
        Notify = 0x0010,
        CreateLink = 0x0020,
        WOW64_32Key = 0x0200,
        WOW64_64Key = 0x0100,
        WOW64_Res = 0x0300,
        Read = 0x00020019,
        Write = 0x00020006,
        Execute = 0x00020019,
        AllAccess = 0x000f003f
    }
}

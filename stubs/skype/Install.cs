// Stand-in for the Skype client's installer: records the product where installers do, so that
// the program's install check finds it. Under Mono the key lands in /etc/mono/registry, or in
// MONO_REGISTRY_PATH when that is set.
using System;
using Microsoft.Win32;

namespace SKYPE4COMLib
{
    static class Install
    {
        static void Main()
        {
            string key = @"SOFTWARE\Classes\Installer\Products\A1B2C3D4E5F60718293A4B5C6D7E8F90";
            using (RegistryKey product = Registry.LocalMachine.CreateSubKey(key))
            {
                product.SetValue("ProductName", "Skype (stand-in)");
            }
            Console.WriteLine(@"LocalMachine\" + key + ": ProductName = Skype (stand-in)");
        }
    }
}

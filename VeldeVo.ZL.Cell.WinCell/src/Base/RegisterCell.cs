/*
 * Registers a COM DLL by loading it and calling its exported DllRegisterServer, skipping the call
 * when the class-root registry already points at the file's directory. The two-argument overload
 * decides whether registration is needed and delegates the actual work to the one-argument
 * overload.
 */
using Microsoft.Win32;
using VeldeVo.ZL.Library.IO;
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.Cell.WinCell.Base
{
    public static class RegisterCell
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Register(string filename, string guid)
        {
            if (!File.Exists(filename))
            {
                return false;
            }
            // A missing key means the GUID is not registered yet, so registration always runs in
            // that case.
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(string.Format(@"{Z}\{0}\{i}\{L}\{3}", guid));
            if (key == null)
            {
                Register(filename);
                return true;
            }
            string path = (string)key.OpenSubKey(@"TypeLib").GetValue("");
            // Re-registers only when the recorded path lies in a different directory than the
            // given file; only directories are compared, so a renamed DLL in the same folder is
            // not re-registered.
            if (!Path.GetDirectoryName(filename).Equals(Path.GetDirectoryName(path)))
            {
                Register(filename);
            }
            key.Dispose();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Register(string filename)
        {
            // An already loaded copy is freed first so that the call runs against a fresh load of
            // the file.
            if (DllLoader.IsLoad(filename))
            {
                DllLoader.FreeDll(filename);
            }
            int dll = DllLoader.LoadDll(filename);
            if (dll > 0)
            {
                DllRegister iCallback = (DllRegister)DllLoader.GetFunction(dll, @"DllRegisterServer", typeof(DllRegister));
                if (iCallback != null)
                {
                    // A negative return is treated as failure, as with an HRESULT.
                    if (iCallback() < 0)
                    {
                        throw new Exception(string.Format(@"{8} {0} {0}", filename));
                    }
                }
                else
                {
                    throw new Exception(@"DLL");
                }
                DllLoader.FreeDll(filename);
            }
            else
            {
                throw new Exception(string.Format(@"DLL{0}{0}", filename));
            }
            return true;
        }
    }
}

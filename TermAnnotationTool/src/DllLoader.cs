/*
 * Gives .NET assemblies and native DLLs one handle-based interface. LoadLibrary probes the file: a
 * managed assembly is loaded and registered under a handle counted up from 1 in a shared, locked
 * table, while any other file goes to the Win32 loader. GetAddress and FreeLibrary first look the
 * handle up in that table and call Win32 when it is not there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 动态加载DLL。引擎DLL是.NET程序集时，导出函数即其公共类型中的同名公共静态方法，
    /// 用Delegate.CreateDelegate绑定（Mono无法把ref object封送到本机代码）；否则走Kernel32。
    /// </summary>
    public class DllLoader
    {
        [DllImport("Kernel32", EntryPoint = "GetProcAddress")]
        public extern static Int32 GetProcAddress(Int32 handle, String funcname);
        [DllImport("Kernel32", EntryPoint = "LoadLibrary")]
        private extern static Int32 Kernel32LoadLibrary(String funcname);
        [DllImport("Kernel32", EntryPoint = "FreeLibrary")]
        private extern static Int32 Kernel32FreeLibrary(Int32 handle);

        /// <summary>
        /// The table is static and shared, so every access takes its lock.
        /// </summary>
        private static Dictionary<Int32, Assembly> managedModules = new Dictionary<Int32, Assembly>();
        /// <summary>
        /// The counter starts at 0, so the first managed handle is 1 and 0 stays free to mean
        /// failure.
        /// </summary>
        private static Int32 lastModule = 0;

        /// <summary>
        /// 返回模块句柄，0表示加载失败（文件不存在时与Win32 LoadLibrary一样返回0）
        /// </summary>
        public static Int32 LoadLibrary(String path)
        {
            // Where the separator is not a backslash, Windows-style paths are converted and the
            // file name is matched ignoring case.
            if (Path.DirectorySeparatorChar != '\\')
            {
                path = FindIgnoreCase(path.Replace('\\', Path.DirectorySeparatorChar));
            }
            if (!File.Exists(path))
            {
                return 0;
            }
            try
            {
                // GetAssemblyName only reads the file's metadata; a BadImageFormatException marks
                // a non-managed file, which is handed to Win32.
                AssemblyName.GetAssemblyName(path);
            }
            catch (BadImageFormatException)
            {
                return Kernel32LoadLibrary(path);
            }
            lock (managedModules)
            {
                managedModules.Add(++lastModule, Assembly.LoadFrom(path));
                return lastModule;
            }
        }

        /// <summary>
        /// 文件名大小写不敏感（同Windows）：找不到时在所在目录中按忽略大小写查找
        /// </summary>
        private static string FindIgnoreCase(string path)
        {
            string dir = Path.GetDirectoryName(path);
            // An exact match or a missing directory returns the path unchanged, and File.Exists in
            // the caller then decides.
            if (File.Exists(path) || !Directory.Exists(dir))
            {
                return path;
            }
            // The first file in listing order whose name matches, ignoring case, wins.
            foreach (string file in Directory.GetFiles(dir))
            {
                if (string.Equals(Path.GetFileName(file), Path.GetFileName(path), StringComparison.OrdinalIgnoreCase))
                {
                    return file;
                }
            }
            return path;
        }

        public static Int32 FreeLibrary(Int32 handle)
        {
            lock (managedModules)
            {
                if (managedModules.Remove(handle))
                {
                    // This gives 1 like a Win32 success; the Assembly is only dropped from the
                    // table.
                    return 1;
                }
            }
            return Kernel32FreeLibrary(handle);
        }

        public static Delegate GetAddress(
            Int32 dllModule, String functionname, Type t)
        {
            if (dllModule == 0)
                return null;
            Assembly assembly;
            lock (managedModules)
            {
                managedModules.TryGetValue(dllModule, out assembly);
            }
            if (assembly != null)
            {
                // Every public type is searched for a public static method of the given name. With
                // throwOnBindFailure set to false, CreateDelegate gives null on a signature
                // mismatch, so overloads are tried until one fits t.
                foreach (Type type in assembly.GetExportedTypes())
                {
                    foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
                    {
                        if (method.Name == functionname)
                        {
                            Delegate d = Delegate.CreateDelegate(t, method, false);
                            if (d != null)
                                return d;
                        }
                    }
                }
                // A managed module never falls through to GetProcAddress.
                return null;
            }
            Int32 addr = DllLoader.GetProcAddress(dllModule, functionname);
            // A zero address means the native export was not found.
            if (addr == 0)
                return null;
            else
                return Marshal.GetDelegateForFunctionPointer((System.IntPtr)addr, t);
        }
    }
}

/*
 * Persists settings as named values under one subkey of HKEY_CURRENT_USER. Save writes and Restore
 * reads. Each class keeps its own static RegistryKey, which Open sets, the Value overloads use and
 * Close releases, so those three must run in that order. The Write and Read overloads wrap that
 * sequence for a single value. Failures come back as status codes, or as the caller's default,
 * instead of exceptions.
 */
using System;
using Microsoft.Win32;

namespace Evrafen.Registry
{
    /// <summary>
    /// Save classes: write value 
    /// </summary>
    internal static class Save
    {
        /// <summary>
        /// Must match Restore.ProductName, or Restore reads a different subkey from the one Save
        /// writes.
        /// </summary>
        private static string ProductName = "EVRAFENWolfHound Pro";
        static private RegistryKey rk;

        /// <summary>
        /// Opens the subkey for writing and creates it when it is missing. It returns 0 with rk
        /// set, or -1 when creation also yields null.
        /// </summary>
        public static short Open()
        {
            rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ProductName, true);
            if (rk == null)
            {
                rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(ProductName);
                if (rk == null) return -1;
            }
            return 0;
        }

        /// <summary>
        /// Needs a successful Open first, since rk is otherwise null.
        /// </summary>
        public static void Close()
        {
            rk.Close();
        }

        /// <summary>
        /// SetValue with no kind stores an int as a DWORD and types it has no mapping for, such as
        /// short, ushort and uint, as their string text; the Restore conversions parse that text
        /// back. Any exception, including one from a null rk before Open, becomes -1.
        /// </summary>
        public static short Value(string name, short value)
        {
            try
            {
                rk.SetValue(name, value);
                return 0;
            }
            catch
            {
                return -1;
            }
        }

        public static short Value(string name, ushort value)
        {
            try
            {
                rk.SetValue(name, value);
                return 0;
            }
            catch
            {
                return -1;
            }
        }

        public static short Value(string name, uint value)
        {
            try
            {
                rk.SetValue(name, value);
                return 0;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Unlike the other overloads this one stores a QWORD, so the value is written as 64 bits;
        /// Restore.Value(string, int) narrows it back with Convert.ToInt32.
        /// </summary>
        public static short Value(string name, int value)
        {
            try
            {
                rk.SetValue(name, value, RegistryValueKind.QWord);
                return 0;
            }
            catch
            {
                return -1;
            }
        }

        public static short Value(string name, string value)
        {
            try
            {
                rk.SetValue(name, value);
                return 0;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns 0 whenever the key opens, even when Value itself reported -1; -1 here means only
        /// that Open failed.
        /// </summary>
        public static short Write(string name, short value)
        {
            if (Open() == 0)
            {
                Save.Value(name, value);
                Close();
                return 0;
            }
            else
                return -1;
        }
        public static short Write(string name, ushort value)
        {
            if (Open() == 0)
            {
                Save.Value(name, value);
                Close();
                return 0;
            }
            else
                return -1;
        }

        public static short Write(string name, uint value)
        {
            if (Open() == 0)
            {
                Save.Value(name, value);
                Close();
                return 0;
            }
            else
                return -1;
        }

        /// <summary>
        /// Goes through Value(string, int), so this setting is stored as a QWORD.
        /// </summary>
        public static short Write(string name, int value)
        {
            if (Open() == 0)
            {
                Save.Value(name, value);
                Close();
                return 0;
            }
            else
                return -1;
        }

        public static short Write(string name, string value)
        {
            if (Open() == 0)
            {
                Save.Value(name, value);
                Close();
                return 0;
            }
            else
                return -1;
        }
    }

    /// <summary>
    /// Function Returns: 0 = Success, -1 = Unable to Open Registry Key
    /// </summary>
    internal static class Restore
    {
        /// <summary>
        /// Same subkey name as Save, but Restore never creates the subkey.
        /// </summary>
        private static string ProductName = "EVRAFENWolfHound Pro";
        static private RegistryKey rk;
        /// <summary>
        /// Holds the raw object from the last GetValue between the fetch and the conversion.
        /// </summary>
        static private object s;

        /// <summary>
        /// Opens read-only and returns -1 while the subkey does not exist, which stays the case
        /// until Save has written to it.
        /// </summary>
        public static short Open()
        {
            rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ProductName, false);
            if (rk == null) return -1;
            return 0;
        }

        public static void Close()
        {
            rk.Close();
        }

        /// <summary>
        /// GetValue returns def when name is absent, so def passes through the conversion
        /// unchanged. A stored value that does not parse or does not fit makes Convert throw, and
        /// def is returned: the text "70000" read as a short overflows Int16 and yields def.
        /// </summary>
        public static short Value(string name, short def)
        {
            try
            {
                s = rk.GetValue(name, def);
                return Convert.ToInt16(s);
            }
            catch
            {
                return def;
            }
        }

        public static ushort Value(string name, ushort def)
        {
            try
            {
                s = rk.GetValue(name, def);
                return Convert.ToUInt16(s);
            }
            catch
            {
                return def;
            }
        }

        public static uint Value(string name, uint def)
        {
            try
            {
                s = rk.GetValue(name, def);
                return Convert.ToUInt32(s);
            }
            catch
            {
                return def;
            }
        }

        public static int Value(string name, int def)
        {
            try
            {
                s = rk.GetValue(name, def);
                return Convert.ToInt32(s);
            }
            catch
            {
                return def;
            }
        }

        /// <summary>
        /// Returns value when name is absent. A stored value that is not a string, such as a DWORD,
        /// makes the cast throw, and value is returned instead.
        /// </summary>
        public static string Value(string name, string value)
        {
            try
            {
                return (string)rk.GetValue(name, value);
            }
            catch
            {
                return value;
            }
        }

        /// <summary>
        /// Returns value untouched when the subkey cannot be opened, so each Read overload returns
        /// either the stored value or the caller's default.
        /// </summary>
        public static short Read(string name, short value)
        {
            short ret = value;
            if (Restore.Open() == 0)
            {
                ret = Restore.Value(name, value);
                Restore.Close();
            }
            return ret;
        }
        public static ushort Read(string name, ushort value)
        {
            ushort ret = value;
            if (Restore.Open() == 0)
            {
                ret = Restore.Value(name, value);
                Restore.Close();
            }
            return ret;
        }
        public static uint Read(string name, uint value)
        {
            uint ret = value;
            if (Restore.Open() == 0)
            {
                ret = Restore.Value(name, value);
                Restore.Close();
            }
            return ret;
        }
        public static int Read(string name, int value)
        {
            int ret = value;
            if (Restore.Open() == 0)
            {
                ret = Restore.Value(name, value);
                Restore.Close();
            }
            return ret;
        }

        public static string Read(string name, string value)
        {
            string ret = value;
            if (Restore.Open() == 0)
            {
                ret = Restore.Value(name, value);
                Restore.Close();
            }
            return ret;
        }
    }
}

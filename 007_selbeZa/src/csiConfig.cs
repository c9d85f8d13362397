/*
 * Wraps the executable's configuration file as a static key/value store over its appSettings
 * section. The static constructor opens the file once. The getValue overloads read a key and fall
 * back to the caller's default when the key is missing or its value cannot be converted. The
 * setValue overloads replace a key in memory by removing it and adding it again. Nothing reaches
 * disk until close or save calls Save. Booleans are written as "1" and "0" and read back as any
 * number above zero.
 */
using System;
using System.Configuration;
using System.Collections.Generic;

namespace selbeZa
{
    public static class csiConfig
    {
        /// <summary>
        /// Shared by every method; open and load replace it with a freshly read file, which
        /// discards any setValue changes not yet saved.
        /// </summary>
        private static Configuration config;
        static csiConfig()
        {
            open();
        }
        public static void open() //metodo di apertura del file
        {
            config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        }
        public static void load() //metodo di apertura del file
        {
            config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        }

        public static string getValue(string keyName, string defaultValue)
        {
            try
            {
                KeyValueConfigurationElement setting = config.AppSettings.Settings[keyName];
                if (setting == null) return defaultValue;
                return setting.Value;
            }
            catch
            {
                return defaultValue;
            }
        }
        public static int getValue(string keyName, int defaultValue)
        {
            try
            {
                KeyValueConfigurationElement setting = config.AppSettings.Settings[keyName];
                if (setting == null) return defaultValue;
                // Parsed with Convert.ToInt16, so text that is not a number, or a value outside
                // -32768..32767 such as "40000", throws and the catch returns defaultValue.
                return Convert.ToInt16(setting.Value);
            }
            catch
            {
                return defaultValue;
            }
        }
        public static bool getValue(string keyName, bool defaultValue)
        {
            try
            {
                KeyValueConfigurationElement setting = config.AppSettings.Settings[keyName];
                if (setting == null) return defaultValue;
                // "2" reads as true, while "0" and "-1" read as false; "yes" fails to parse and
                // returns defaultValue.
                return Convert.ToInt16(setting.Value) > 0;
            }
            catch
            {
                return defaultValue;
            }
        }

        public static void removeKey(string keyName)
        {
            try
            {
                config.AppSettings.Settings.Remove(keyName);
            }
            catch
            {

            }
        }
        public static void setValue(string keyName, string keyValue)
        {
            try
            {
                // Removing first keeps one entry per key, because Add on a key that already exists
                // appends the new value to the old one instead of replacing it.
                config.AppSettings.Settings.Remove(keyName);
            }
            catch
            {

            }
            config.AppSettings.Settings.Add(keyName, keyValue);
        }
        public static void setValue(string keyName, int keyValue)
        {
            try
            {
                config.AppSettings.Settings.Remove(keyName);
            }
            catch
            {

            }
            config.AppSettings.Settings.Add(keyName, keyValue.ToString());
        }
        public static void setValue(string keyName, bool keyValue)
        {
            try
            {
                config.AppSettings.Settings.Remove(keyName);
            }
            catch
            {

            }
            if (keyValue)
                config.AppSettings.Settings.Add(keyName, "1");
            else
                config.AppSettings.Settings.Add(keyName, "0");
        }

        public static void close()
        {
            config.Save();
        }
        public static void save()
        {
            config.Save();
        }

    }
}

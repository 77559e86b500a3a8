/*
 * Holds the settings and licence state in static fields shared by every window. funToLoadSettings
 * runs once at start-up and reads them from a key under HKEY_LOCAL_MACHINE, trying the normal path
 * first and then the WOW6432Node path. It decides free, activated or expired by comparing a stored
 * activation detail with an MD5 of machine name, user name, key, password, a constant and Uid.
 * funToSaveUsedFiles writes the two used-file lists back to that key.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Kernel_Document_Converter
{
    /// <summary>
    /// Settings and licence state, loaded at start-up from the program's registry key.
    /// </summary>
    public static class CForLaunchUp
    {
        public const string m_RegistryKey = "SOFTWARE\\Microsoft\\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon";
        public const string m_RegistryKeyWow = "SOFTWARE\\WOW6432Node\\Microsoft\\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon";

        public static string m_AppNameView = "Obveza Document Converter";
        public static string m_Theme = "Default";
        public static string m_PageBorder = "False";
        public static string m_ViewCount = "0";
        public static int m_ViewCount_Int = 0;
        public static bool m_bFreeVersion = true;
        public static bool m_bExpiredVersion = false;
        public static int m_nTotalSource = 0;
        public static List<string> m_UsedFiles = new List<string>();
        public static List<string> m_UsedFilesFree = new List<string>();
        public static string m_ProductCode = "";
        public static string m_Password = "";
        public static string m_Uid = "";

        public static RegistryKey funToOpenKey(bool bWritable)
        {
            // OpenSubKey returns null when the key is missing, and can throw when write access is
            // asked for without the rights.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(m_RegistryKey, bWritable);
            if (key == null)
            {
                key = Registry.LocalMachine.OpenSubKey(m_RegistryKeyWow, bWritable);
                // Only a writable request creates a missing key, and it is created at the normal
                // path, not the WOW6432Node one. A read-only request for a missing key returns
                // null, so callers must check.
                if (key == null && bWritable)
                {
                    key = Registry.LocalMachine.CreateSubKey(m_RegistryKey);
                }
            }
            return key;
        }

        public static void funToLoadSettings()
        {
            // Any exception while reading is swallowed. Fields not yet read keep their defaults,
            // so the program then starts as free.
            try
            {
                RegistryKey key = funToOpenKey(false);
                if (key != null)
                {
                    m_Theme = key.GetValue("Theme", "Default").ToString();
                    m_PageBorder = key.GetValue("PageBorder", "False").ToString();
                    m_ViewCount = key.GetValue("ViewCount", "0").ToString();
                    // TryParse writes 0 on failure, so a non-numeric ViewCount gives 0.
                    int.TryParse(m_ViewCount, out m_ViewCount_Int);
                    // A missing value, or one that is not a multi-string, gives an empty list
                    // rather than null.
                    m_UsedFiles = new List<string>(key.GetValue("UsedFiles") as string[] ?? new string[0]);
                    m_UsedFilesFree = new List<string>(key.GetValue("UsedFilesFree") as string[] ?? new string[0]);
                    int.TryParse(key.GetValue("TotalSource", "0").ToString(), out m_nTotalSource);
                    m_ProductCode = key.GetValue("ProductCode", "").ToString();
                    m_Password = key.GetValue("Password", "").ToString();
                    m_Uid = key.GetValue("Uid", "").ToString();

                    string strActivationDetail = key.GetValue("ActivationDetail", "").ToString();
                    // No stored detail keeps the free state. A matching detail means activated,
                    // and any other detail means expired, with m_bFreeVersion left true.
                    if (strActivationDetail != "")
                    {
                        if (strActivationDetail == GetMD5Hash(Environment.MachineName + Environment.UserName + m_ProductCode + m_Password + "SALT_PLACEHOLDER" + m_Uid))
                        {
                            m_bFreeVersion = false;
                        }
                        else
                        {
                            m_bExpiredVersion = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // Every state except activated gets the "(Free)" suffix, expired included.
            m_AppNameView = (m_bFreeVersion || m_bExpiredVersion) ? "Obveza Document Converter (Free)" : "Obveza Document Converter";
        }

        /// <summary>
        /// Upper-case hex MD5, as ActivationSF compares activation codes.
        /// </summary>
        public static string GetMD5Hash(string strInput)
        {
            // Convert.ToHexString gives upper-case hex: 32 characters for MD5's 16 bytes.
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(strInput)));
        }

        public static void funToSaveUsedFiles()
        {
            try
            {
                // Creates the key if it is missing. Any failure is swallowed, so the lists in
                // memory can differ from those stored.
                RegistryKey key = funToOpenKey(true);
                key.SetValue("UsedFiles", m_UsedFiles.ToArray(), RegistryValueKind.MultiString);
                key.SetValue("UsedFilesFree", m_UsedFilesFree.ToArray(), RegistryValueKind.MultiString);
            }
            catch (Exception)
            {
            }
        }
    }
}

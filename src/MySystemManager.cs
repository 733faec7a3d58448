using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The role and demo flags of this process, this device's id and the key of the current period.
/// </summary>
public class MySystemManager
{
    public static bool NETWORK_IS_SERVER = false;
    public static bool NETWORK_IS_CLIENT = false;
    public static bool IS_DEMO = false;
    public static bool IS_DEMO_WITH_MONITORAGGIO = false;

    /// <summary>
    /// This device's unique id, made on first use and kept in the persistent data folder, so it
    /// stays the same across restarts.
    /// </summary>
    public static string GetUUID()
    {
        string path = Path.Combine(Application.persistentDataPath, "DeviceID.txt");
        if (!File.Exists(path))
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(path, Guid.NewGuid().ToString("N"));
        }

        return File.ReadAllText(path);
    }

    /// <summary>
    /// The current period as YYYYMMDDhh: year, month, day and hour.
    /// </summary>
    public static string GetDateTimeID()
    {
        return DateTime.Now.ToString("yyyyMMddHH", CultureInfo.InvariantCulture);
    }
}

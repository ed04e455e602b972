using System;
using System.Globalization;
using BRANODEX;

/// <summary>
/// The player's data (energy, counters, dates, settings), kept in the cloud save so that it follows the player
/// to other devices. Dates are kept as ticks.
/// </summary>
public class UserDataManager
{
    private static UserDataManager instance;

    public static UserDataManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UserDataManager();
            }
            return instance;
        }
    }

    public int LoadInt(string key, int defaultValue)
    {
        return CloudSave.GetInt(key, defaultValue);
    }

    public bool LoadBool(string key, bool defaultValue = false)
    {
        return CloudSave.GetInt(key, defaultValue ? 1 : 0) != 0;
    }

    public DateTime? LoadDateTime(string key)
    {
        long ticks;
        if (long.TryParse(CloudSave.GetString(key, string.Empty), NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks))
        {
            return new DateTime(ticks);
        }
        return null;
    }

    /// <summary>An enum's value as it was saved by name; the type's first value when none was saved.</summary>
    public T LoadEnum<T>(string key) where T : struct
    {
        T value;
        return Enum.TryParse(CloudSave.GetString(key, string.Empty), out value) ? value : default(T);
    }

    public void Save(string key, int value)
    {
        CloudSave.SetInt(key, value);
    }

    public void Save(string key, bool value)
    {
        CloudSave.SetInt(key, value ? 1 : 0);
    }

    public void Save(string key, DateTime value)
    {
        CloudSave.SetString(key, value.Ticks.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>Saves an enum's value by its name.</summary>
    public void Save(string key, Type type, object value)
    {
        CloudSave.SetString(key, Enum.GetName(type, value));
    }
}

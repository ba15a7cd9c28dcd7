using System.Collections.Generic;

/// <summary>
/// Named values handed to a window or scene when it is opened (e.g. "Loaded_Callback").
/// </summary>
public class Bundle
{
    private readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public void Put(string key, object value)
    {
        values[key] = value;
    }

    public void Put<T>(string key, T value)
    {
        values[key] = value;
    }

    /// <summary>
    /// Copies every value of the other bundle into this one.
    /// </summary>
    public void Put(Bundle other)
    {
        if (other == null)
        {
            return;
        }
        foreach (KeyValuePair<string, object> pair in other.values)
        {
            values[pair.Key] = pair.Value;
        }
    }

    public void PutString(string key, string value)
    {
        values[key] = value;
    }

    public void PutInt(string key, int value)
    {
        values[key] = value;
    }

    /// <summary>
    /// The value under key, or default(T) when there is none or it is of another type.
    /// </summary>
    public T Get<T>(string key)
    {
        object value;
        if (key != null && values.TryGetValue(key, out value) && value is T)
        {
            return (T)value;
        }
        return default(T);
    }

    public int GetInt(string key)
    {
        return Get<int>(key);
    }

    public string GetString(string key)
    {
        return Get<string>(key);
    }
}

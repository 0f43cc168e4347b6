/*
 * One loaded text file (text/NAME_LANG): its KEY = VALUE lines by key. GetString adds the index
 * to the number that ends the key and keeps its width, so ("TIP_1", 2) reads TIP_3 and
 * ("MISSION_TITLE_000", 5) reads MISSION_TITLE_005. A key that is not in the pack reads empty.
 */
using System.Collections.Generic;

public class LanguagePack
{
    private Dictionary<string, string> strings = new Dictionary<string, string>();
    private List<string> keys = new List<string>();

    public bool PackLoaded { get; set; }

    public void AddNewString(string key, string value)
    {
        if (!strings.ContainsKey(key))
        {
            keys.Add(key);
        }
        strings[key] = value;
    }

    public string GetString(string key, int index)
    {
        string value;
        if (strings.TryGetValue(Index_Key(key, index), out value))
        {
            return value;
        }
        return string.Empty;
    }

    public string GetRandomString()
    {
        if (keys.Count == 0)
        {
            return string.Empty;
        }
        return strings[keys[UnityEngine.Random.Range(0, keys.Count)]];
    }

    public void Clear()
    {
        strings.Clear();
        keys.Clear();
        PackLoaded = false;
    }

    private static string Index_Key(string key, int index)
    {
        if (index == 0)
        {
            return key;
        }
        int start = key.Length;
        while (start > 0 && char.IsDigit(key[start - 1]))
        {
            start--;
        }
        if (start == key.Length)
        {
            return key + index;
        }
        string digits = key.Substring(start);
        return key.Substring(0, start) + (int.Parse(digits) + index).ToString(new string('0', digits.Length));
    }
}

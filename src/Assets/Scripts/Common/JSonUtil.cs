/*
 * Converts named properties of a SimpleJSON node into typed values, substituting defaults and
 * logging through JJDebug when a value does not parse. The scalar Parse overloads fall back to 0,
 * DateTime.MinValue, false or an empty string on bad input. The ListParse overloads read the
 * property as one string, strip '[' and ']' (some also strip spaces), split it on '^' into items
 * and skip empty items; compound items are split again on ':'. For example, "[1:2^3:4]" becomes
 * [[1,2],[3,4]]. Depending on the overload, a bad item is skipped, ends the list early, or throws
 * from System.Convert.
 */
using UnityEngine;
using System.Collections.Generic;

using MiniJSON;
using SimpleJSON;

public class JsonUtil
{
    /// <summary>
    /// Any text that ulong.TryParse rejects, including a negative such as "-1" or an empty value,
    /// yields 0 after a warning.
    /// </summary>
    public static void Parse(JSONNode jsonData, string propName, out ulong value)
    {
        if (!ulong.TryParse(jsonData[propName].Value, out value))
        {
            JJDebug.LogWarning(string.Format("Invalid {0} : {1}", propName, jsonData[propName]));
            value = 0;
        }
    }

    /// <summary>
    /// Also treats a node that compares equal to null as invalid before parsing. Out-of-range text
    /// such as "3000000000" fails TryParse and gives 0.
    /// </summary>
    public static void Parse(JSONNode jsonData, string propName, out int value)
    {
        if (jsonData[propName] == null || !int.TryParse(jsonData[propName].Value, out value))
        {
            JJDebug.LogWarning(string.Format("Invalid {0} : {1}", propName, jsonData[propName]));
            value = 0;
        }
    }

    public static void Parse(JSONNode jsonData, string propName, out long value)
    {
        if (!long.TryParse(jsonData[propName].Value, out value))
        {
            JJDebug.LogWarning(string.Format("Invalid {0} : {1}", propName, jsonData[propName]));
            value = 0;
        }
    }

    /// <summary>
    /// Parses with the current culture. An empty value becomes DateTime.MinValue silently, while
    /// non-empty text that fails to parse also logs a warning.
    /// </summary>
    public static void Parse(JSONNode jsonData, string propName, out System.DateTime dateTime)
    {
        if (!System.DateTime.TryParse(jsonData[propName].Value, out dateTime))
        {
            if (!string.IsNullOrEmpty(jsonData[propName].Value))
            {
                JJDebug.LogWarning(string.Format("Invalid {0} : {1}", propName, jsonData[propName]));
            }

            dateTime = System.DateTime.MinValue;
        }
    }

    /// <summary>
    /// Only "y" or "1", ignoring case, give true; "true", "yes", "0" and an empty value all give
    /// false.
    /// </summary>
    public static void Parse(JSONNode jsonData, string propName, out bool value)
    {
        string iValue = jsonData[propName].Value;

        if (string.Compare(iValue, "y", System.StringComparison.OrdinalIgnoreCase) == 0 ||
            string.Compare(iValue, "1", System.StringComparison.OrdinalIgnoreCase) == 0)
        {
            value = true;
        }
        else
        {
            value = false;
        }
    }

    /// <summary>
    /// Parts are not checked before conversion, so a non-numeric or empty part, such as the middle
    /// of "1::2", throws FormatException from Convert.ToInt32.
    /// </summary>
    public static void ListParse(JSONNode jsonData, string propName, out List<List<int>> list)
    {
        list = new List<List<int>>();

        string value = jsonData[propName].Value;
        value = value.Replace("[", string.Empty);
        value = value.Replace("]", string.Empty);
        value = value.Replace(" ", string.Empty);

        string[] splits = value.Split('^');

        foreach (string split in splits)
        {
            if (split == string.Empty)
                continue;

            string[] innerSplits = split.Split(':');
            List<int> innerList = new List<int>();

            foreach (string innerSplit in innerSplits)
            {
                innerList.Add(System.Convert.ToInt32(innerSplit));
            }

            list.Add(innerList);
        }
    }

    /// <summary>
    /// Uses InvariantCulture with thousands separators allowed, so "[0.5^1,000]" gives [0.5, 1000].
    /// On the first bad item it logs and returns, keeping the items parsed before it.
    /// </summary>
    public static void ListParse(JSONNode jsonData, string propName, out List<float> list)
    {
        list = new List<float>();

        string value = jsonData[propName].Value;

        if (value == null || value == string.Empty || value == "null")
            return;

        value = value.Replace("[", string.Empty);
        value = value.Replace("]", string.Empty);
        string[] splits = value.Split('^');

        foreach (string split in splits)
        {
            if (split == string.Empty)
                continue;

            float number;
            if (!float.TryParse(split, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out number))
            {
                JJDebug.LogWarning(string.Format("Invalid {0} : {1}", propName, split));
                return;
            }
            else
                list.Add(number);
        }
    }

    /// <summary>
    /// Items are kept as text and spaces are not removed; "[a^b^^c]" gives [a, b, c].
    /// </summary>
    public static void ListParse(JSONNode jsonData, string propName, out List<string> list)
    {
        list = new List<string>();

        string value = jsonData[propName].Value;

        if (string.IsNullOrEmpty(value) || value == "null")
            return;

        value = value.Replace("[", string.Empty);
        value = value.Replace("]", string.Empty);
        string[] splits = value.Split('^');

        foreach (string split in splits)
        {
            if (string.IsNullOrEmpty(split))
                continue;

            list.Add(split);
        }
    }

    /// <summary>
    /// Each item must have exactly three ':' parts, or it is logged and skipped. The parts go
    /// through Convert.ToInt32, so only whole numbers work and "1.5" throws. "[1:2:3^4:5]" gives
    /// one vector, (1,2,3).
    /// </summary>
    public static void ListParse(JSONNode jsonData, string propName, out List<Vector3> list)
    {
        list = new List<Vector3>();

        string value = jsonData[propName].Value;
        value = value.Replace("[", string.Empty);
        value = value.Replace("]", string.Empty);
        value = value.Replace(" ", string.Empty);

        string[] splits = value.Split('^');

        foreach (string split in splits)
        {
            if (split == string.Empty)
                continue;

            string[] innerSplits = split.Split(':');

            if(innerSplits.Length != 3)
            {
                JJDebug.LogWarning("Invalid Pos Data : " + split);
                continue;
            }

            Vector3 pos = new Vector3(System.Convert.ToInt32(innerSplits[0]),
                System.Convert.ToInt32(innerSplits[1]),
                System.Convert.ToInt32(innerSplits[2]));

            list.Add(pos);
        }
    }

    /// <summary>
    /// Each item needs two parts, parsed as floats with InvariantCulture, so "[0.5:1^2:3]" gives
    /// (0.5,1) and (2,3). An item with a different part count is logged and skipped.
    /// </summary>
    public static void ListParse(JSONNode jsonData, string propName, out List<Vector2> list)
    {
        list = new List<Vector2>();

        string value = jsonData[propName].Value;
        value = value.Replace("[", string.Empty);
        value = value.Replace("]", string.Empty);
        value = value.Replace(" ", string.Empty);

        string[] splits = value.Split('^');

        foreach (string split in splits)
        {
            if (split == string.Empty)
                continue;

            string[] innerSplits = split.Split(':');

            if (innerSplits.Length != 2)
            {
                JJDebug.LogWarning("Invalid Pos Data : " + split);
                continue;
            }

            Vector2 pos = new Vector2(System.Convert.ToSingle(innerSplits[0], System.Globalization.CultureInfo.InvariantCulture),System.Convert.ToSingle(innerSplits[1], System.Globalization.CultureInfo.InvariantCulture));

            list.Add(pos);
        }
    }

    /// <summary>
    /// Stops at the first item that int.TryParse rejects, returning the items already added.
    /// </summary>
    public static void ListParse(JSONNode jsonData, string propName, out List<int> list)
    {
        list = new List<int>();

        string value = jsonData[propName].Value;

        if (value == null || value == string.Empty || value == "null")
            return;

        value = value.Replace("[", string.Empty);
        value = value.Replace("]", string.Empty);
        string[] splits = value.Split('^');

        foreach (string split in splits)
        {
            if (split == string.Empty)
                continue;

            int number;
            if (!int.TryParse(split, out number))
            {
                JJDebug.LogWarning(string.Format("Invalid {0} : {1}", propName, split));
                return;
            }
            list.Add(number);
        }
    }

    /// <summary>
    /// Works like the int list but with ulong.TryParse, so a negative item ends parsing at that
    /// point.
    /// </summary>
    public static void ListParse(JSONNode jsonData, string propName, out List<ulong> list)
    {
        list = new List<ulong>();

        string value = jsonData[propName].Value;
        value = value.Replace("[", string.Empty);
        value = value.Replace("]", string.Empty);
        string[] splits = value.Split('^');

        foreach (string split in splits)
        {
            if (split == string.Empty)
                continue;

            ulong number;
            if (!ulong.TryParse(split, out number))
            {
                JJDebug.LogWarning(string.Format("Invalid {0} : {1}", propName, split));
                return;
            }

            list.Add(number);
        }
    }

    /// <summary>
    /// Each item must hold four ':' parts in the order AnimationType, ActiveHpRate, Id, CoolTime;
    /// "[1:50:1001:5]" gives those four values. Items with any other part count are logged together
    /// with the node's monster_id and skipped.
    /// </summary>
    public static void ListParse(JSONNode jsonData, string propName, out List<SkillCondition> list)
    {
        list = new List<SkillCondition>();

        string value = jsonData[propName].Value;
        value = value.Replace("[", string.Empty);
        value = value.Replace("]", string.Empty);
        string[] splits = value.Split('^');

        foreach (string split in splits)
        {
            if (split == string.Empty)
                continue;

            string[] innerSplits = split.Split(':');
            SkillCondition condition = new SkillCondition();

            // index is always 1 once the length check passes, because any other length skips the
            // item.
            int index = 0;
            if (innerSplits.Length == 4)
            {
                condition.AnimationType = System.Convert.ToInt32(innerSplits[index]);
                ++index;
            }
            else
            {
                JJDebug.LogWarning(string.Format("monsterid : {0}     skillconditioin : {1}",jsonData["monster_id"].Value,jsonData[propName].Value));
                continue;
            }

            condition.ActiveHpRate = System.Convert.ToInt32(innerSplits[index]);
            ++index;
            condition.Id = System.Convert.ToInt32(innerSplits[index]);
            ++index;
            condition.CoolTime = System.Convert.ToInt32(innerSplits[index]);
            list.Add(condition);
        }
    }

    /// <summary>
    /// A null Value becomes string.Empty with a warning; otherwise the text is returned unchanged.
    /// </summary>
    public static void Parse(JSONNode jsonData, string propName, out string value)
    {
        if (jsonData[propName].Value == null)
        {
            JJDebug.LogWarning(string.Format("{0} is NULL", propName));
            value = string.Empty;
            return;
        }

        value = jsonData[propName].Value;
    }
}

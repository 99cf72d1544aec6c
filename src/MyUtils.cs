/*
 * Extension helpers that pick an AudioSource from a pool by clip name, by having no clip, or by
 * not playing, move an Image's color toward a target, and store booleans in PlayerPrefs as 0 or 1.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class MyUtils
{
    public static AudioSource GetElementAtName(this ICollection<AudioSource> list, string name)
    {
        if (list.Count < 1)
        {
            return null;
        }
        // Returns null on no match; a source with no clip matches no name.
        return list.FirstOrDefault(s => s.clip != null && s.clip.name == name);
    }
    /// <summary>
    /// Finds a source with no clip assigned; null when the pool is empty or every source has a
    /// clip.
    /// </summary>
    public static AudioSource GetEmptySrc(this ICollection<AudioSource> list)
    {
        if (list.Count < 1)
        {
            return null;
        }
        return list.FirstOrDefault(s => s.clip == null);
    }
    public static AudioSource GetNotPlaying(this ICollection<AudioSource> list)
    {
        if (list.Count < 1)
        {
            return null;
        }
        return list.FirstOrDefault(s => !s.isPlaying);
    }
    /// <summary>
    /// The target is Lerp's first argument, so time 0 jumps to the target and time 1 keeps the
    /// current color; time 0.25 gives 75% gray and 25% old color, and repeated calls close in step
    /// by step.
    /// </summary>
    public static void ToGray(this Image img, float time)
    {
        Color prev = img.color;
        img.color = Color.Lerp(Color.gray, prev, time);
    }
    public static void ToWhite(this Image img, float time)
    {
        Color prev = img.color;
        img.color = Color.Lerp(Color.white, prev, time);
    }
    public static void ToColor(this Image img, Color color, float time)
    {
        Color prev = img.color;
        img.color = Color.Lerp(color, prev, time);
    }
    public static void SaveBool(string name, bool value)
    {
        var intVal = value ? 1 : 0;
        PlayerPrefs.SetInt(name, intVal);
    }
    /// <summary>
    /// A missing key is written as false, so it exists afterwards; any stored int other than 1
    /// reads as false.
    /// </summary>
    public static bool LoadBool(string name)
    {
        if (!PlayerPrefs.HasKey(name))
        {
            SaveBool(name, false);
            return false;
        }
        var intVal = PlayerPrefs.GetInt(name);
        return intVal == 1;
    }
}

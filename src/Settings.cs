/*
 * Global settings: the chosen language and a sound toggle that starts on.
 */
using UnityEngine;

public static class Settings
{
    public static Language language;
    public static bool sound = true;
}

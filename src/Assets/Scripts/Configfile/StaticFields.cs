/*
 * Holds the current save name in a static field, which stays set across scene loads.
 */
using UnityEngine;

namespace Configfile
{
    public static class StaticFields
    {
        public static string CurrentSaveName;
    }
}

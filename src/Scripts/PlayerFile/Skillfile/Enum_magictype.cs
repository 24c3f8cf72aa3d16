/*
 * Lists the magic types FireWind, Dark and None, with the values 0, 1 and 2.
 */
using UnityEngine;

namespace Skillfile
{
    public enum Enum_magictype
    {
        FireWind, Dark, None
    }
}

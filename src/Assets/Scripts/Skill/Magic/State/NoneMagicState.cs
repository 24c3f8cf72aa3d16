/*
 * The empty magic state: entering it greys out both skill icons and clears their cooldown fill,
 * and its update and exit hooks do nothing.
 */
using UnityEngine;
using UIfile;

namespace Skillfile
{
    public class NoneMagicState : IMagicState
    {
        public void OnEnter()
        {
            IMG_MagicSkill_1.singleton.ChangeImage(Enum_magictype.None);
            IMG_MagicSkill_1.singleton.SetPercentTime(0);
            IMG_MagicSkill_2.singleton.ChangeImage(Enum_magictype.None);
            IMG_MagicSkill_2.singleton.SetPercentTime(0);
        }

        public void OnUpdate()
        {
        }
        public void GlobalUpdate() { }
        public void OnExit()
        {
        }
    }
}

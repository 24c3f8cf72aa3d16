/*
 * Player melee hitbox that disables itself on Start, so it only hits while other code switches it
 * back on. When it touches an Enemy-tagged collider, it applies PlayerData's default damage,
 * doubled if doubleDamage is set, with its damage type and backstab flag. It then grants recoverMP
 * and shakes the camera. FireWeapon switches the damage type between fired and normal.
 */
using UnityEngine;
using Interfacefile;
using Camerafile;
using Datafile;

namespace Playerfile
{
    public class PlayerAttackTrigger : MonoBehaviour, IAttackDamage
    {
        //tooltip
        [TooltipAttribute("伤害类型")]
        public Interfacefile.Enum_damagetype dmgtype;
        [TooltipAttribute("双倍伤害")]
        public bool doubleDamage;
        [TooltipAttribute("背刺开启/关闭")]
        public bool backcstab = true;
        [TooltipAttribute("攻回")]
        public int recoverMP;

        private void Start()
        {
            this.gameObject.SetActive(false);
        }

        private void OnTriggerEnter2D(Collider2D collison)
        {
            if (collison.CompareTag("Enemy"))
            {
                if (collison != null)
                {
                    AttackDamage(collison);
                    // IfTouch runs even when AttackDamage swallowed an exception, so MP and the
                    // shake still happen on an enemy with no ITakeDamage.
                    IfTouch();
                }
            }
        }
        public void AttackDamage(Collider2D collison)
        {
            try
            {
                int dmgnum = PlayerData.singleton.Damage_default;
                if (doubleDamage == true)
                {//double damage
                    // For example, a default of 10 becomes 20.
                    dmgnum *= 2;
                }

                // Any exception is caught and dropped, so a missing ITakeDamage means no damage is
                // dealt.
                collison.GetComponent<ITakeDamage>().TakeDamage(dmgnum, dmgtype,backcstab);
            }
            catch (System.Exception) { }
        }

        public void FireWeapon(bool isFired)
        {
            if (isFired == true)
            {//if fired,damage type change
                dmgtype = Interfacefile.Enum_damagetype.fired;
            }
            else
            {
                dmgtype = Interfacefile.Enum_damagetype.normal;
            }
        }

        //触碰到，cameraShake
        void IfTouch()
        {
            PlayerState.singleton.AddMP(recoverMP);
            CameraEffect.singleton.CameraShake(0.25f, new Vector3(0.1f, 0.1f, 0));
        }
     
    }

}

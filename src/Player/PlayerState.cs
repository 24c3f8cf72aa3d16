/*
 * Receives the player's health, magic and stamina changes. It implements the damage and resource
 * interfaces by adjusting fields on data, and is reached through a static singleton, as PlayerRoll
 * does for playerCollision. Die is hooked to PlayerManager.StateEvent in OnEnable and unhooked in
 * OnDisable.
 */
using Datafile;
using UnityEngine;

namespace Playerfile
{
    public class PlayerState : Player,Interfacefile.ITakeDamage,Interfacefile.ITakeMP,Interfacefile.ITakeSEN,Interfacefile.IOtherEvent
    {
        public static PlayerState singleton;
        public Collider2D playerCollision;
        public Collider2D monsterCollision;

        private void Awake()
        {
            base.Awake();
            // Only the first instance becomes singleton; a duplicate destroys its GameObject.
            if (singleton==null)
            {
                singleton = this;
            }
            else
            {
                Destroy(gameObject);
            }
            // This also runs on a duplicate before its Destroy takes effect.
            monsterCollision.enabled = false;
        }

        private void OnEnable()
        {
            PlayerManager.StateEvent.Action += Die;
        }

        private void OnDisable()
        {
            PlayerManager.StateEvent.Action -= Die;
        }

        //死亡
        public void Die()
        {
            if (data.CurHP <= 0)
            {

            }
        }

        public void CostHP(int val)
        {
            // The Add and Cost methods change the value by exactly val, with no limit checks here,
            // so a negative val reverses their effect.
            data.CurHP -= val;
        }

        public void AddHP(int val)
        {
            data.CurHP += val;
        }

        public void CostMP(int val)
        {
            data.CurMP -= val;
        }

        public void AddMP(int val)
        {
            data.CurMP += val;
        }

        public void AddSEN(int val)
        {
            data.CurSEN += val;
        }

        public void CostSEN(int val)
        {
            data.CurSEN -= val;
        }

        public void TakeDamage(int damage, Interfacefile.Enum_damagetype type,bool backcstab)
        {
            // Only normal and poison have branches, and backcstab is not read here. Poison doubles
            // the amount, so 10 poison damage removes 20 HP.
            switch (type)
            {
                case Interfacefile.Enum_damagetype.normal:
                    NormalHurt(damage);
                    break;
                case Interfacefile.Enum_damagetype.poison:
                    PoisonHurt(damage);
                    break;
            }

            
        }

        public void OtherEvent(bool bval)
        {
            
        }


        #region private val
        private void NormalHurt(int damage)
        {
            data.CurHP -= damage;
        }

        private void PoisonHurt(int damage)
        {
            damage *= 2;
            data.CurHP -= damage;
        }


        #endregion
    }

}

/*
 * Applies a fixed, inspector-set damage and damage type to every Enemy-tagged collider that enters
 * this trigger, always passing false for the third flag.
 */
using UnityEngine;
using Interfacefile;

namespace Skillfile
{
    public class SkillAttackTrigger : MonoBehaviour,IAttackDamage
    {
        [SerializeField]
        private int damage;
        [SerializeField]
        private Interfacefile.Enum_damagetype dmgtype;

        public void AttackDamage(Collider2D collison)
        {
            // Every exception is swallowed, including the one from an enemy with no ITakeDamage,
            // so such a hit simply does nothing.
            try
            {
                collison.GetComponent<ITakeDamage>().TakeDamage(damage, dmgtype,false);
            }
            catch (System.Exception) { }
        }


        private void OnTriggerEnter2D(Collider2D collison)
        {
            if (collison.CompareTag("Enemy"))
            {
                AttackDamage(collison);
            }
        }
    }

}

/*
 * Hitbox that stays inactive until OpenAttackTrigger is called, and deals damage of type dmgtype
 * each time a PlayerState collider enters it. CloseAttackTrigger hides it again.
 */
using Datafile;
using UnityEngine;

namespace Enemyfile
{
    public class EnemyAttackTrigger : MonoBehaviour,Interfacefile.IAttackDamage
    {
        [Tooltip("伤害类型")]public Interfacefile.Enum_damagetype dmgtype;
        [Tooltip("伤害")]public int damage;

        void Start()
        {
            // An inactive object's collider sends no trigger callbacks, so no damage occurs until
            // the trigger is opened.
            gameObject.SetActive(false);
        }

        private void OnTriggerEnter2D(Collider2D collison)
        {
            if (collison.CompareTag("PlayerState"))
            {
                AttackDamage(collison);
            }
        }

        public void AttackDamage(Collider2D collison)
        {
            // A target without ITakeDamage makes this call throw, and the exception is swallowed.
            try
            {
                collison.GetComponent<Interfacefile.ITakeDamage>().TakeDamage(damage, dmgtype, false);
            }
            catch (System.Exception)
            {

                
            }
           
        }

        public void OpenAttackTrigger()
        {
            gameObject.SetActive(true);
        }

        public void CloseAttackTrigger()
        {
            gameObject.SetActive(false);
        }
    }
}

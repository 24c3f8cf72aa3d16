/*
 * Hanging attack driven by PlayerManager.HangingAttackEvent. An Attack press sets the attack
 * trigger and the isHangingAttack flag. Animation events open and close its hitbox and lock
 * flipping for the attack's length.
 */
using UnityEngine;
using Interfacefile;

namespace Playerfile
{
    public class PlayerHangingAttack : Player,IOtherEvent
    {
        [SerializeField]
        private GameObject player_attack;
        int damage;

        private void OnEnable()
        {
            PlayerManager.HangingAttackEvent.Action += HangingAttack;
        }
        private void OnDisable()
        {
            PlayerManager.HangingAttackEvent.Action -= HangingAttack;
        }

        private void HangingAttack()
        {
            if (Input.GetButtonDown("Attack"))
            {
                animator.SetTrigger("attack");
                animator.SetBool("isHangingAttack", true);//attack is using
            }
        }

        //open attack trigger
        public void OpenHangingAttackTrigger()
        {
            player_attack.SetActive(true);
        }
        //close attack trigger
        public void CloseHangingAttackTrigger()
        {
            player_attack.SetActive(false);
        }
        public void StartHangingAttack()//animation event
        {
            OtherEvent(false);
        }
        /// <summary>
        /// Clears the flag before re-enabling flip.
        /// </summary>
        public void StopHangingAttack()//animation event
        {
            animator.SetBool("isHangingAttack", false);//attack is not using
            OtherEvent(true);
        }
        /// <summary>
        /// Only flip is locked, so movement and jumping stay enabled during a hanging attack.
        /// </summary>
        public void OtherEvent(bool bval)
        {
            PlayerManager.FlipEvent.IsEnabled = bval;
        }
    }


}

/*
 * Melee attack driven by PlayerManager.AttackEvent. Each Attack press during the event raises a
 * combo counter and fires the animator's attack trigger. Animation events then call StartAttack
 * and StopAttack to lock and unlock movement, jump, hanging attack and flip. Other animation
 * events open and close the single and double hit triggers. StopAttack clears the combo.
 */
using UnityEngine;
using Interfacefile;

namespace Playerfile
{
    public class PlayerAttack : Player,IOtherEvent
    {
        [SerializeField]
        private GameObject player_attack;
        [SerializeField]
        private GameObject player_attack_double;

        int combo = 0;

        private void OnEnable()
        {
            // Subscribing on enable and unsubscribing on disable stops a disabled component from
            // receiving the event and keeps handlers from being added twice.
            PlayerManager.AttackEvent.Action += Attack;
        }
        private void OnDisable()
        {
            PlayerManager.AttackEvent.Action -= Attack;
        }
     
        private void Attack()
        {
            if (Input.GetButtonDown("Attack"))
            {
                // The counter rises with each press until StopAttack resets it, so the animator
                // sees 1, 2, 3 within one chain.
                combo += 1;
                animator.SetInteger("combo", combo);
                animator.SetTrigger("attack");
                animator.SetBool("isAttack", true);//attack is using
            }
        }

        #region funtion

        public void OtherEvent(bool bval)
        {
            // Velocity is zeroed and isJump cleared on both lock and unlock.
            rig2d.velocity = new Vector2(0, 0);
            PlayerManager.MoveEvent.IsEnabled = bval;
            PlayerManager.JumpEvent.IsEnabled = bval;
            PlayerManager.HangingAttackEvent.IsEnabled = bval;
            PlayerManager.FlipEvent.IsEnabled = bval;
            animator.SetBool("isJump", false);
        }
        public void StartAttack()
        {
            OtherEvent(false);
          
        }
        /// <summary>
        /// Unlocks before clearing isAttack and the combo.
        /// </summary>
        public void StopAttack()//animation event
        {
            OtherEvent(true);

            animator.SetBool("isAttack", false);
            combo = 0;
            animator.SetInteger("combo", combo);
        }
        public void OpenAttackTrigger()
        {
            // The null-conditional only guards an unassigned field; it does not use Unity's
            // destroyed-object equality.
            player_attack?.SetActive(true);                                                                                         
        }
        public void CloseAttackTrigger()
        {
            player_attack?.SetActive(false);
        }
        public void OpenAttack_Double_Trigger()
        {
            player_attack_double?.SetActive(true);
        }
        public void CloseAttack_Double_Trigger()
        {
            player_attack_double?.SetActive(false);
        }

        #endregion


    }
}

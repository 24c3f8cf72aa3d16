/*
 * Relays Animator events to the player's gameplay components. Every method apart from Awake takes
 * no arguments, so an animation clip can call it as an event. Each one forwards to the method of
 * the same name on the PlayerAttack, PlayerHangingAttack or PlayerRoll component of the object in
 * PlayerManager.singleton. Awake keeps the first instance in a static field.
 */
using UnityEngine;
using System;//事件

namespace Playerfile
{
    public class PlayerAnimFUNC : MonoBehaviour
    {
        public static PlayerAnimFUNC singleton;

        private void Awake()
        {
            // The first instance claims the static field. Any later copy destroys its whole
            // GameObject, along with every other component on it.
            if (singleton == null)
            {
                singleton = this;
            }
            else
            {
                Destroy(this.gameObject);
            }
        }


        #region Agent

        private void StartAttack()
        {
            // The component is looked up on every event. If PlayerManager.singleton is not set
            // yet, the call throws a NullReferenceException.
            PlayerManager.singleton.GetComponent<PlayerAttack>().StartAttack();
        }
        private void StopAttack()
        {
            PlayerManager.singleton.GetComponent<PlayerAttack>().StopAttack();
        }
        /// <summary>
        /// Unlike OpenAttackTrigger, this is public, so other scripts can close the trigger as well
        /// as animation events.
        /// </summary>
        public void CloseAttackTrigger()
        {
            PlayerManager.singleton.GetComponent<PlayerAttack>().CloseAttackTrigger();
        }
        private void OpenAttackTrigger()
        {
            PlayerManager.singleton.GetComponent<PlayerAttack>().OpenAttackTrigger();
        }
        #region

        private void OpenHangingAttackTrigger()
        {
            PlayerManager.singleton.GetComponent<PlayerHangingAttack>().OpenHangingAttackTrigger();
        }

        public void CloseHangingAttackTrigger()
        {
            PlayerManager.singleton.GetComponent<PlayerHangingAttack>().CloseHangingAttackTrigger();
        }
        private void StartHangingAttack()
        {
            PlayerManager.singleton.GetComponent<PlayerHangingAttack>().StartHangingAttack();
        }
        private void StopHangingAttack()
        {
            PlayerManager.singleton.GetComponent<PlayerHangingAttack>().StopHangingAttack();
        }

        #endregion

        private void OpenAttack_Double_Trigger()
        {
            PlayerManager.singleton.GetComponent<PlayerAttack>().OpenAttack_Double_Trigger();
        }

        public void CloseAttack_Double_Trigger()
        {
            PlayerManager.singleton.GetComponent<PlayerAttack>().CloseAttack_Double_Trigger();
        }
        //roll
        private void StartRoll()
        {//animation event
            PlayerManager.singleton.GetComponent<PlayerRoll>().StartRoll();
        }
        private void StopRoll()
        {//animation event
            PlayerManager.singleton.GetComponent<PlayerRoll>().StopRoll();
        }
        #endregion



    }
}

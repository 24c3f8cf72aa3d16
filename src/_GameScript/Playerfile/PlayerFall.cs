/*
 * Sets the animator's isFall flag from vertical velocity whenever PlayerManager.FallEvent runs.
 * OtherEvent does nothing, so other actions cannot disable anything here.
 */
using UnityEngine;
using Interfacefile;

namespace Playerfile
{
    public class PlayerFall : Player, IOtherEvent
    {
        #region agent
        private void OnEnable()
        {
            PlayerManager.FallEvent.Action += Fall;
        }
        private void OnDisable()
        {
            PlayerManager.FallEvent.Action -= Fall;
        }
        #endregion
        #region func
        private void Fall()
        {
            // Moving down sets falling, and landing or rising clears it. The checks run in this
            // order, so a grounded player still moving down ends with isFall false.
            if (rig2d.velocity.y < 0)
            {
                animator.SetBool("isFall", true);
            }

            if (CheckGround() || rig2d.velocity.y > 0)
            {
                animator.SetBool("isFall", false);
            }
        }
        private bool CheckGround()
        {
            return PlayerManager.singleton.CheckGround();
        }
        public void OtherEvent(bool bval)
        {
            //do nothing
        }
        #endregion
    }
}

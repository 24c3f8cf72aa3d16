/*
 * Dodge roll. On a Roll button press, once the cooldown has elapsed, the player is stopped and
 * pushed along the facing direction, and the remaining cooldown fraction is sent to the roll
 * slider UI every frame. StartRoll switches off the player's collision collider, most
 * PlayerManager events and the attack hitboxes for the roll's duration, and StopRoll switches them
 * back on.
 */
using UnityEngine;

namespace Playerfile
{
    /// <summary>
    /// 翻滚
    /// </summary>
    public class PlayerRoll : Player ,Interfacefile.IOtherEvent
    {
        
        private void OnEnable()
        {
            PlayerManager.RollEvent.Action += Roll;
        }

        private void OnDisable()
        {
            PlayerManager.RollEvent.Action -= Roll;
        }

        private void Update()
        {
            // Fraction of cooldown left. With coolTime 0.5 and a roll at t = 10, timer becomes
            // 10.5, so t = 10.25 gives 0.5, and from t = 10.5 on the value stays 0.
            time_result_percent = Mathf.Clamp((timer - Time.time) / coolTime, 0, 1);
            UIfile.SliderRoll.singleton?.ResultTime(time_result_percent);
        }

        
        //翻滚
        private void Roll(){ 
            // GetButtonDown is true only on the frame of the press, and a roll is allowed only
            // once the fraction has reached 0.
            if ( Input.GetButtonDown("Roll") && time_result_percent <= 0)
            {
                RollImpulse();
                timer = Time.time + coolTime;
                animator.SetTrigger("roll");
                animator.SetBool("isRoll", true);
                animator.SetBool("isAttack", false);

            }
        }

        //翻滚的冲力
        private void RollImpulse()
        {
            // Zeroing velocity first makes the roll distance the same whatever the speed before
            // it. transform.right.x carries the facing set by PlayerFlip.
            rig2d.velocity = new Vector2(0, 0);
            rig2d.AddForce(impluse * new Vector2(rig2d.transform.right.x, 0), ForceMode2D.Impulse);
        }

        public void OtherEvent(bool bval)
        {
            // MoveEvent is among the events switched off so that Run stops overwriting the roll's
            // horizontal velocity. RollEvent, FallEvent, StateEvent and HangingAttackEvent are
            // left as they are.
            PlayerState.singleton.playerCollision.enabled = bval;
            //状态
            PlayerManager.HealEvent.IsEnabled = bval;
            PlayerManager.JumpEvent.IsEnabled = bval;
            PlayerManager.AttackEvent.IsEnabled = bval;
            PlayerManager.FlipEvent.IsEnabled = bval;
            PlayerManager.MoveEvent.IsEnabled = bval;
            PlayerManager.MagicEvent.IsEnabled = bval;
            
            //关闭攻击键
            PlayerAnimFUNC.singleton.CloseAttack_Double_Trigger();
            PlayerAnimFUNC.singleton.CloseAttackTrigger();
            PlayerAnimFUNC.singleton.CloseHangingAttackTrigger();
           
        }

        public void StartRoll()
        {
            OtherEvent(false);
        }

        public void StopRoll()
        {

            animator.SetBool("isRoll", false);
            UIfile.SliderRoll.singleton.SetActive(true);
            OtherEvent(true);
        }

        #region private val
        [SerializeField,Tooltip("冷却时间")]private float coolTime = 0.5f;
        [Tooltip("力大小"), SerializeField] private float impluse;
        private float time_result_percent;
        private float timer;
        #endregion

    }

}

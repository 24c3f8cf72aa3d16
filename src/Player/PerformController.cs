/*
 * Singleton that plays scripted player motion using the components cached by Player. PlayerMoveX
 * walks the rigidbody a fixed distance in a straight line. PlayerJumpY launches it with an angled
 * impulse. Both turn off all PlayerManager events while they play and turn them back on when the
 * tween or timer ends, so player input cannot interfere with the motion.
 */
using UnityEngine;
using DG.Tweening;

namespace Playerfile
{
    public class PerformController : Player
    {
        public static PerformController singleton;
    
        private void Awake()
        {
            // Runs the base lookups before the singleton check.
            base.Awake();
            if (singleton==null)
            {
                singleton = this;
            }
            else
            {
                // Destroying the whole GameObject, not just the component, removes a duplicate
                // together with everything else on that object.
                Destroy(this.gameObject);
            }
        }


        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
        #region func
        //used for animtion
        public void PlayerMoveX(Vector2 fixedPos,float moveDistance,float playTime)
        {
            //setposition lock
            PlayerManager.SetAllEvents(false);

            // Snaps to fixedPos first, so the walk always covers exactly moveDistance from a known
            // start. For example, x 2 with distance 3 ends at x 5.
            rig2d.transform.position = fixedPos;
            rig2d.DOMoveX(rig2d.transform.position.x + moveDistance, playTime)
                .SetEase(Ease.Linear)
                .OnUpdate(() =>
            {
                animator.SetBool("isRun", true);
                animator.Play("run");
                PlayerManager.singleton.rig2d.velocity = new Vector3(0, 0, 0);
            })
                .OnComplete(() =>
            {
                PlayerManager.SetAllEvents(true);
              
            });   
        }

        public void PlayerJumpY(float angles,float impulse,float offestY,float centerX,float freezeTime)
        {
            // Recentres x on centerX and shifts y by offestY before launching.
            rig2d.transform.position = new Vector3(centerX, rig2d.transform.position.y+offestY, 0);

            float rads = angles * Mathf.Deg2Rad;

            // Converts the angle from degrees into an impulse vector. 90 gives (0, impulse); 45
            // with impulse 10 gives about (7.07, 7.07).
            Vector2 vector = new Vector2(Mathf.Cos(rads) * impulse, Mathf.Sin(rads) * impulse);
            PlayerManager.singleton.rig2d.velocity = new Vector2(0, 0);
            rig2d.AddForce(vector,ForceMode2D.Impulse);//jump

            //convert velocityY to 0
            PlayerManager.SetAllEvents(false);

            // After freezeTime, events come back, velocity is zeroed (cutting off any remaining
            // rise) and jump3 plays.
            DOTween.Sequence()
                .AppendInterval(freezeTime)
                .OnComplete(() => {
                PlayerManager.SetAllEvents(true);
                PlayerManager.singleton.rig2d.velocity = new Vector2(0, 0);
                animator.Play("jump3");
               
            });

        }

        #endregion
    }
}

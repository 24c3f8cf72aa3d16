/*
 * Moves the Target object back and forth between posA and posB, and carries riders by parenting
 * them to this object while they are inside its trigger. Update steps Target toward the current
 * goal each frame and swaps goals on arrival. The trigger callbacks parent the player's root
 * through the PlayerManager singleton and parent enemies directly.
 */
using UnityEngine;

namespace PlatFormfile
{
    public class MovePlatForm : MonoBehaviour
    {
        public float movespeed;
        public GameObject posA, posB, Target;
        private Vector2 targetPosition;
        private Vector2 orignalPos;

        private void Start()
        {
            orignalPos = gameObject.transform.position;
            // Target starts out heading to posB; posA's position is only read when the goal flips.
            targetPosition = posB.transform.position;
        }

        private void OnDisable()
        {
            // Only this object's position is restored; Target stays wherever it stopped.
            transform.position = orignalPos;
        }

        private void Update()
        {

            Vector2 target2 = Vector2.MoveTowards(Target.transform.position, targetPosition, movespeed * Time.deltaTime);
            Target.transform.position = target2;
            // MoveTowards never overshoots, so Target lands exactly on the goal and this check
            // succeeds. The goal then switches to the other marker, using that marker's position
            // at that moment.
            if ((Vector2)Target.transform.position == targetPosition)
            {
                if (targetPosition == (Vector2)posA.transform.position)
                {
                    targetPosition = posB.transform.position;
                }
                else
                {
                    targetPosition = posA.transform.position;
                }
            }
        }

        private void OnTriggerEnter2D(Collider2D other)
        {

            if (other.CompareTag("PlayerFeet"))
            {
                Playerfile.PlayerManager.singleton.player_parent.transform.parent = transform;
            }

            if (other.CompareTag("Enemy"))
            {
                other.transform.parent = transform;
            }

        }

        private void OnTriggerExit2D(Collider2D other)
        {

            // The activeInHierarchy checks skip reparenting while either object is inactive, such
            // as during deactivation.
            if (other.CompareTag("PlayerFeet") && other.gameObject.activeInHierarchy && gameObject.activeInHierarchy)
            {
                Playerfile.PlayerManager.singleton.player_parent.transform.parent = null;
            }
            if (other.CompareTag("Enemy") && other.gameObject.activeInHierarchy && gameObject.activeInHierarchy)
            {
                // Enemies go back to this platform's grandparent rather than to the scene root, so
                // this object needs a parent that itself has a parent.
                other.transform.parent = transform.parent.parent;
            }
        }



    }

}

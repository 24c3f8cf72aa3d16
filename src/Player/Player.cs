/*
 * Abstract base for player components. Awake finds the tagged sprite, parent and feet objects and
 * caches PlayerData, Rigidbody2D, Animator and the feet collider on each subclass instance.
 * Because Awake is not virtual, a subclass that declares its own Awake has to call base.Awake, as
 * PerformController does.
 */
using UnityEngine;
using Datafile;

namespace Playerfile
{
    public abstract class Player : MonoBehaviour
    {
        public GameObject player_sprite, player_parent;
        protected GameObject player_feet;
        public Collider2D collider_feet;
        public Rigidbody2D rig2d;
        public Animator animator;
        public PlayerData data;

        protected void Awake()
        {
            player_sprite = GameObject.FindGameObjectWithTag("PlayerSprite");
            player_parent = GameObject.FindWithTag("Player");
            player_feet = GameObject.FindGameObjectWithTag("PlayerFeet");

            data = player_parent.GetComponent<PlayerData>();
            // GetComponentInParent checks the player object itself before its parents.
            rig2d = player_parent.GetComponentInParent<Rigidbody2D>();
            animator = player_sprite.GetComponent<Animator>();
            collider_feet = player_feet.GetComponent<Collider2D>();
        }
    }
}

/*
 * On spawn, sets the player's upward velocity to speed_jump while keeping horizontal motion;
 * DestroyThis removes the parent object.
 */
using Playerfile;
using UnityEngine;

public class WindImpact_flow : MonoBehaviour
{
    [SerializeField, Tooltip("二段跳速度")] private float speed_jump;
    [SerializeField] private GameObject parent;
    private void Start()
    {
        // Only the y component is replaced, so any earlier fall speed is discarded.
        PlayerManager.singleton.rig2d.velocity = new Vector2(PlayerManager.singleton.rig2d.velocity.x, speed_jump);
    }
    private void DestroyThis()
    {
        Destroy(parent);
    }
}

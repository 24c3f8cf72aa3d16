/*
 * Marks one region of the level. Awake caches the region's BoxCollider2D bounds and its first
 * child tagged as activity, and Start hides that child. The child shows when the player sprite
 * enters the trigger, which also reports this chunk to ChunkManager. Leaving hides it again.
 */
using UnityEngine;
using Interfacefile;

namespace Chunkfile
{
    public class Chunk : MonoBehaviour
    {
        /// <summary>
        /// World-space box copied once in Awake. It does not follow later moves or resizes, and it
        /// keeps its default value when there is no BoxCollider2D.
        /// </summary>
        public Bounds bounds;
        void Awake()
        {
            FindActivity();
            SetBounds();
        }

        void Start()
        {
            SetActivityActive(false);
        }

        // 区块激活与否
        public bool ifPlayerHere;
        public GameObject activity;
        // 找到场景物体
        public void FindActivity()
        {
            // Only direct children are searched and the first tagged match wins. If none matches,
            // activity stays null, which SetActivityActive tolerates.
            foreach(Transform child in transform)
            {
                if(child.CompareTag(IString.TAG_Activity))
                {
                    activity = child.gameObject;
                    return;
                }
            }
        }
        // 切换物体active
        public void SetActivityActive(bool val)
        {
            if(activity != null)
            {
                activity.SetActive(val);
            }
        }
        // 区块竞界
        public void SetBounds()
        {
            BoxCollider2D boxCollider2D = GetComponent<BoxCollider2D>();
            if(boxCollider2D != null)
            {
                bounds = boxCollider2D.bounds;
            }
        }
        // 进入检测
        void OnTriggerEnter2D(Collider2D other)
        {
            if(other.CompareTag(IString.TAG_PlayerSprie)){
                SetActivityActive(true);
                ifPlayerHere = true;
                // The null-conditional call means a scene without a ChunkManager still toggles the
                // activity.
                ChunkManager.singleton?.UpdateCurrentChunk(this);
            }
        }
        // 退出检测
        void OnTriggerExit2D(Collider2D other)
        {
            if(other.CompareTag(IString.TAG_PlayerSprie)){
                SetActivityActive(false);
                ifPlayerHere = false;
            }
        }
    }
}

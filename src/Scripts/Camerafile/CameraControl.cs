/*
 * Makes the main camera follow the object tagged Player while keeping the view inside the current
 * chunk. Awake finds both transforms by tag and registers the singleton. Start snaps the camera to
 * the target and measures the view's half-size. Each LateUpdate then eases toward the target,
 * clamped so the view edges stay inside the chunk, but only after GetChunk has copied
 * ChunkManager's current chunk.
 */
using UnityEngine;
using Chunkfile;

namespace Camerafile
{
    public class CameraControl : MonoBehaviour
    {
        [Tooltip("当前相机"), SerializeField]
        public Transform cameraTrans;
        [Tooltip("当前跟踪对象"), SerializeField]
        public Transform targetTrans;
        public Camera mycamera;
        public float speed_follow;
        
        private Vector3 targetPos;
        public float offsetY;
        [Tooltip("当前跟踪区块")]
        public Chunk chunk;
        [SerializeField]
        private Vector3 cameraSize;
        public float OrignalSize;
        public static CameraControl singleton;
        void Awake()
        {
            cameraTrans = GameObject.FindGameObjectWithTag("MainCamera").transform;
            targetTrans = GameObject.FindGameObjectWithTag("Player").transform;
            mycamera = cameraTrans.GetComponent<Camera>();
            singleton = this;
        }

        void Start()
        {
            if(targetTrans != null && cameraTrans != null)
            {
                targetPos = new Vector3(targetTrans.position.x, targetTrans.position.y + offsetY, -1);
                cameraTrans.position = targetPos;
            }
            // orthographicSize is half the view height, and multiplying by aspect gives the
            // half-width. Size 5 at 16:9 gives (8.89, 5).
            OrignalSize = mycamera.orthographicSize;
            var height = OrignalSize;
            var width = height * mycamera.aspect;
            cameraSize = new Vector3(width, height, 0);
        }

        /// <summary>
        /// LateUpdate runs after every Update, so player movement made in Update this frame is
        /// already applied.
        /// </summary>
        void LateUpdate()
        {
            DefaultFollow();
        }

        // 跟随
        public void DefaultFollow()
        {
            // The Lerp factor is speed_follow * deltaTime: 5 * 0.02 = 0.1 closes 10% of the
            // remaining gap each frame, and Lerp caps the factor at 1.
            if(chunk!=null)
            {
                // 相机差值，有跟随效果
                cameraTrans.position = Vector3.Lerp(cameraTrans.position, FinalPosition(), speed_follow * Time.deltaTime);
            }
        }

        // 获取区块对象
        public void GetChunk()
        {
            chunk = ChunkManager.singleton.cur_chunk;
        }
        public Vector3 FinalPosition()
        {
            targetPos = new Vector3(targetTrans.position.x, targetTrans.position.y + offsetY, -1);
            // The chunk box is shrunk by the half-size on every side, so the camera centre stays
            // half a view from each edge. Bounds (0,0)-(40,20) with half-size (8.89, 5) clamp x to
            // 8.89–31.11 and y to 5–15.
            return LimtBounds(targetPos, chunk.bounds.min + cameraSize, chunk.bounds.max - cameraSize);
        }
        // 作用检测点
        public Vector3 LimtBounds(Vector2 targetPos, Vector2 leftdown, Vector2 rightup)
        {
            var new_x = Mathf.Clamp(targetPos.x, leftdown.x, rightup.x);
            var new_y = Mathf.Clamp(targetPos.y, leftdown.y, rightup.y);
            // z is fixed at -1 whatever the input, matching the depth Start uses.
            return new Vector3(new_x, new_y, -1);
        }
    }
}

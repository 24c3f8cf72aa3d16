/*
 * Gives camera shake and orthographic zoom tweens through DOTween. The transform, camera and base
 * size come from CameraControl.singleton in Start, so these calls need Start to have run first.
 */
using UnityEngine;
using DG.Tweening;

namespace Camerafile
{
    public class CameraEffect : MonoBehaviour
    {
        private Transform cameraTrans;
        private Camera mycamera;
        
        private float OrignalSize;
        public static CameraEffect singleton;

        void Awake()
        {
            singleton = this;
        }

        void Start()
        {
            cameraTrans = CameraControl.singleton.cameraTrans;
            mycamera = CameraControl.singleton.mycamera;
            OrignalSize = CameraControl.singleton.OrignalSize;
        }

        /* camera */
        // 震动
        public void CameraShake(float time, Vector3 vec)
        {
            // 震动一次
            cameraTrans.DOShakePosition(time, vec);
        }
        // 镜头变化
        public Tween FoucsCamera(float percent, float duration)
        {
            // percent scales the stored base size, so 0.8 with a base of 5 tweens to 4.
            // BackFoucsCamera tweens back to the base.
            return mycamera.DOOrthoSize(OrignalSize * percent, duration);
        }
        public Tween BackFoucsCamera(float duration)
        {
            return mycamera.DOOrthoSize(OrignalSize, duration);
        }
    }
}

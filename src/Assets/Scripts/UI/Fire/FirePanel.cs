/*
 * A singleton panel that follows a world point. OpenPanelUI stores the point raised by OffesetY
 * and shows the panel with its button child hidden. LateUpdate projects that point to screen
 * coordinates each frame, so the panel tracks the camera. SwitchChildPanel toggles the button
 * child.
 */
using UnityEngine;

namespace UIfile
{
    public class FirePanel:MonoBehaviour
    {
        private float OffesetY=2.5f;
        public static FirePanel singleton;

        public GameObject childPanel;//按钮界面
        Vector2 targetpos;

        void Awake()
        {

            if (singleton == null)
            {
                singleton = this;
            }
            else
            {
                Destroy(gameObject);
            }
        }

        void Start()
        {
            // Hidden in Start, after Awake has registered the singleton, so other code can still
            // reach it through singleton.
            gameObject.SetActive(false);
        }

        private void LateUpdate()
        {
            // LateUpdate runs after every Update, so the projection uses positions set earlier in
            // the frame.
            transform.position = Camera.main.WorldToScreenPoint(targetpos);
        }

        //打开
        public void OpenPanelUI(Vector2 Trans)
        {
            targetpos = new Vector2(Trans.x, Trans.y+OffesetY);
            gameObject.SetActive(true);

            childPanel.SetActive(false);
        }

        //关闭
        public void ClosePanelUI()
        {
            gameObject.SetActive(false);
        }

        //切换子界面
        public void SwitchChildPanel()
        {
            if (childPanel != null)
            {
                childPanel.SetActive( !childPanel.activeSelf );
            }
        }
    }
}

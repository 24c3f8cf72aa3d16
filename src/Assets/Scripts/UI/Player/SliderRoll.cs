/*
 * A singleton bar that floats 1.5 units above the player's rigidbody on screen. ResultTime sets
 * its width as a fraction of the width captured in Start, and Update hides the bar once that width
 * reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using Datafile;
using Playerfile;

namespace UIfile
{
    public class SliderRoll : MonoBehaviour
    {
        /// <summary>
        /// Read fresh on each access, so PlayerManager.singleton and its rig2d must be set whenever
        /// the bar runs.
        /// </summary>
        private Vector3 Targetpos=>PlayerManager.singleton.rig2d.transform.position;
        private RectTransform rect;
        public static SliderRoll singleton;
        private Vector2 oringal_sizeDelta;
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

            rect = GetComponent<RectTransform>();
        }
        // Use this for initialization
        void Start()
        {
            // Captured before any ResultTime call, so a percent of 0.25 on a bar 200 wide gives
            // 50.
            oringal_sizeDelta=rect.sizeDelta;
            SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {
            transform.position = Camera.main.WorldToScreenPoint(Targetpos+new Vector3(0,1.5f,0));

            // A percent of 0 or below makes the bar hide itself on the next frame.
            if (rect.sizeDelta.x <= 0) SetActive(false);
        }

        public void SetActive(bool bval)
        {
            // Sets the world position directly, and Update replaces it with the screen projection
            // on the next active frame.
            transform.position = Targetpos;
            gameObject.SetActive(bval);
        }
        

        public void ResultTime(float percent)
        {
            rect.sizeDelta = new Vector2(oringal_sizeDelta.x*percent , oringal_sizeDelta.y);
        }
    }
}

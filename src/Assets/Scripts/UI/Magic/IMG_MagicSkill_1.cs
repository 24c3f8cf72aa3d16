/*
 * A singleton skill icon. ChangeImage tints it gray, green or cyan for None, FireWind or Dark, and
 * SetPercentTime sets the fill of a separate cooldown image.
 */
using UnityEngine;
using UnityEngine.UI;
using Skillfile;

namespace UIfile
{
    public class IMG_MagicSkill_1 : MonoBehaviour
    {
        private Image image;
        [SerializeField] private Image image_cooltime;
        public static IMG_MagicSkill_1 singleton;
        // Use this for initialization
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

            // This runs even on a duplicate, because Destroy is deferred to the end of the frame.
            image = GetComponent<Image>();
        }

        public void SetPercentTime(float fval)
        {
            // 0 empties the overlay and 1 fills it, and the fill is clamped to that range.
            image_cooltime.fillAmount = fval;
        }

        public void ChangeImage(Enum_magictype type)
        {
            // A type without a case leaves the colour unchanged.
            switch(type){
                case Enum_magictype.None:{ image.color = Color.gray;break;}
                case Enum_magictype.FireWind:{image.color = Color.green; break;}
                case Enum_magictype.Dark:{ image.color = Color.cyan; break; }
            }
        }
    }
}

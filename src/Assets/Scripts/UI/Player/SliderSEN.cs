using UnityEngine;
using UnityEngine.UI;
using Datafile;

namespace UIfile
{
    public class SliderSEN:MonoBehaviour
    {
        private Slider slider;
        private PlayerData playerData;
        // Use this for initialization
        void Start()
        {
            slider = GetComponent<Slider>();
            playerData = PlayerData.singleton;
        }

        // Update is called once per frame
        void Update()
        {
            slider.value = (float)playerData.CurSEN / (float)playerData.MaxSEN;
        }
    }
}

/*
 * Builds a scene-wide list of FireData checkpoints from objects tagged Fire. It uses that list to
 * move the player to a lit fire and to save or restore every fire's state as a list in the same
 * index order. Awake registers the singleton and gathers tagged objects. Start filters them, so no
 * other script should read fireDatas before Start.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Datafile
{
    public class FireManager : MonoBehaviour
    {
        public static FireManager singleton;
        public List<FireData> fireDatas = new List<FireData>();
        private GameObject[] fires;

        void Awake()
        {
            if(singleton == null)
            {
                singleton = this;
            }
            else
            {
                Destroy(gameObject);
            }
            fires = GameObject.FindGameObjectsWithTag("Fire");
        }

        void Start()
        {
            FindAllFires();
        }

        // 获取所有火
        private void FindAllFires()
        {
            foreach (GameObject fire in fires)
            {
                // Objects without a FireData are skipped, so fireDatas can be shorter than fires.
                if(fire.CompareTag(Interfacefile.IString.TAG_Fire) && fire.GetComponent<FireData>()!=null)
                {
                    fireDatas.Add(fire.GetComponent<FireData>());
                }
            }
        }

        // 传送回火
        public void TeleportFire(int target_number)
        {
            // The loop does not stop at the first match, so with duplicate numbers the last lit
            // match in the list decides. The player lands 2.5 units above the fire: a fire at (10,
            // 3) puts the player at (10, 5.5).
            foreach (FireData fire in fireDatas)
            {
                if(fire.number == target_number && fire.isLighted)
                {
                    Vector2 firePos = fire.transform.position;
                    PlayerData.singleton.transform.position = new Vector2(firePos.x, firePos.y + 2.5f);
                }
            }
        }

        // 加载点火数据
        public void Load_AllFiresData(List<_FireData> datas)
        {
            // datas is read by the same index as fireDatas. It must hold at least fireDatas.Count
            // entries, in the order Save_AllFiresData produced.
            for(int i = 0; i < fireDatas.Count; ++i)
            {
                if(fireDatas[i] != null)
                {
                    fireDatas[i].Load_FireData(datas[i]);
                }
            }
        }

        // 储存单个点火器的数据
        public List<_FireData> Save_AllFiresData()
        {
            List<_FireData> datas = new List<_FireData>();

            for(int i = 0; i < fireDatas.Count; ++i)
            {
                // One entry per fire in list order, which is the order Load_AllFiresData relies
                // on.
                datas.Add(fireDatas[i].Save_FireData());
            }
            return datas;
        }
    }
}

/*
 * Hold-to-heal on the ChangeMagic button, run by PlayerManager.HealEvent. A press restarts the
 * timer and the once-guard. After 0.5 s of holding, one heal is attempted: if MP covers costMP and
 * HP is below max, the camera focuses for 0.5 s. When the focus completes, HP rises by addHP, MP
 * falls by costMP and onceFunc is reset. Releasing, rolling, attacking, holding Magic or any
 * velocity kills the focus.
 */
using UnityEngine;
using Camerafile;
using DG.Tweening;
using Interfacefile;

namespace Playerfile
{
    public class PlayerHealControl : Player, IOtherEvent
    {
        Interfacefile.TimerFunc timerFunc = new TimerFunc();
        Tween focusTween;
        OnceFunc onceFunc;
        [SerializeField]
        int costMP,addHP;

        private void OnEnable()
        {
            PlayerManager.HealEvent.Action += Heal;
        }
        private void OnDisable()
        {
            PlayerManager.HealEvent.Action -= Heal;
        }

        private void Heal()
        {
            //onDown
            if (Input.GetButtonDown("ChangeMagic"))
            {
                timerFunc.RestTimer(); onceFunc.ReSet();
            }
           //onPress
            if (Input.GetButton("ChangeMagic"))
            {
                timerFunc.After(0.5f, () =>
                {
                    onceFunc.DoOnly(()=>
                    {
                        // The MP check is inclusive: costMP 2 with CurMP 2 passes. At full HP or
                        // with too little MP, the camera just eases back.
                        if (costMP <= PlayerManager.singleton.data.CurMP && PlayerManager.singleton.data.CurHP < PlayerManager.singleton.data.MaxHP)
                        {//tween shape to heal
                            focusTween = CameraEffect.singleton.FoucsCamera(0.8f, 0.5f)
                                .OnComplete(()=>
                                {
                                    RecoveryHealth(addHP, costMP);
                                    onceFunc.ReSet();
                                });
                        }
                        else
                        {
                            CameraEffect.singleton.BackFoucsCamera(0.2f);
                        }

                    });
                });
            }
            //onUp
            if (Input.GetButtonUp("ChangeMagic") || Input.GetButtonDown("Roll") || Input.GetButtonDown("Attack")
                || Input.GetButton("Magic") || rig2d.velocity != new Vector2(0,0))
            {
                focusTween.Kill();
                CameraEffect.singleton.BackFoucsCamera(0.2f);
            }
        }

        private void RecoveryHealth(int hp,int mp)
        {
            // Writes HP and MP straight to PlayerData.
            PlayerManager.singleton.data.CurHP += hp;
            PlayerManager.singleton.data.CurMP -= mp;
        }

        public void OtherEvent(bool bval)
        {
            //nothing
        }
    }

}

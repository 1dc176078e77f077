/*
 * Drives the pulsing heart. A trigger fires every PlayMaker FSM on the object, sets the enlarge
 * and shrink times, plays the audio and starts the looping particle effect. SetHeartScale adjusts
 * pulse timing, audio pitch, particle timescale and color for a speed multiplier. Stop halts the
 * FSMs and the audio and ends the particle loop. The FSMs and audio source are cached in Awake,
 * and the original particle color is saved in Start.
 */
using UnityEngine;
using ParticlePlayground;

namespace UI
{
    /// <summary>
    /// 負責控制物件前進的動畫
    /// </summary>
    public class HeartFsmManager : MonoBehaviour
    {
        /// <summary>
        /// 動畫播放時間
        /// (2Tacx 0.4秒 1Tac 0.3秒 FPS4 0.2秒)
        /// </summary>
        public float BasicTime = 0.4f;
        /// <summary>
        /// 對話UI物件身上的FSMs
        /// </summary>
        private PlayMakerFSM[] m_Fsms;
        /// <summary>
        ///  對話UI物件身上的音源
        /// </summary>
        private AudioSource m_Audio;
        /// <summary>
        /// 一般狀態的顏色
        /// </summary>
        public Gradient OriginColor;
        /// <summary>
        /// 3倍速的顏色
        /// </summary>
        public Gradient SpeedUpColor;
        /// <summary>
        /// 生命週期爆衝特效
        /// </summary>
        public PlaygroundParticlesC HeartParticle;


        void Awake()
        {
            m_Fsms = GetComponents<PlayMakerFSM>();
            m_Audio = GetComponent<AudioSource>();
           

        }


        void Start()
        {
            // Replaces the inspector value with the particle's own color, so SetHeartScale can
            // restore it when the speed returns to 1.
            OriginColor = HeartParticle.lifetimeColor;
        }

        /// <summary>
        /// 點擊物件, 觸發所有身上的FSM
        /// </summary>
        public void TriggerFsms()
        {
            foreach (PlayMakerFSM Fsm in m_Fsms)
            {
                Fsm.SendEvent("Begin");

                // name is the GameObject's name and is shared by every FSM cached from this
                // object, so either all of them receive these timings or none does.
                if (Fsm.name == "ScaleFSM")
                {
                    Fsm.FsmVariables.GetFsmFloat("EnlargeTime").Value = BasicTime;
                    // Shrinking is 0.1 s shorter than enlarging, so 0.4 gives 0.3.
                    Fsm.FsmVariables.GetFsmFloat("ReduceTime").Value = BasicTime-0.1f;
                }
            }
            //撥放音樂
            m_Audio.Play();

            if (HeartParticle!=null)
            {
                HeartParticle.gameObject.SetActive(true);
                HeartParticle.loop = true;
            
            }
        }

        /// <summary>
        /// 設定關於生命左右座標的縮放比率
        /// </summary>
        /// <param name="Scale"></param>
        public void SetHeartScale(float Scale)
        {
            // Skips the work when the speed is already normal; IsScaleDirty records that a scale
            // other than 1 was applied, so the reset to 1 runs only once.
            if (Scale == 1.0f && !IsScaleDirty)
            {
                return;
            }

            if (Scale != 1.0f)
            {
                IsScaleDirty = true;
            }

            if (Scale == 1.0f && IsScaleDirty)
            {
                IsScaleDirty = false;
            }


            foreach (PlayMakerFSM Fsm in m_Fsms)
            {
                if (Fsm.name == "ScaleFSM")
                {
                    // Both times are multiplied by Scale: with BasicTime 0.4 and Scale 3, they
                    // become 1.2 and 0.9 seconds.
                    Fsm.FsmVariables.GetFsmFloat("EnlargeTime").Value = BasicTime*Scale;
                    Fsm.FsmVariables.GetFsmFloat("ReduceTime").Value = (BasicTime-0.1f)*Scale;
                    // Only the first match is updated here, whereas TriggerFsms sets every match.
                    break;
                }
            }

            if (Scale != 1.0f)
            {
                // Pitch and timescale become Scale + 1, so Scale 3 gives 4; Scale 1 takes the else
                // branch and restores exactly 1.
                m_Audio.pitch = 1.0f * Scale + 1.0f;
                HeartParticle.particleTimescale = 1.0f * Scale + 1.0f;
                HeartParticle.lifetimeColor = SpeedUpColor;
            }
            else
            {
                m_Audio.pitch = 1.0f;
                HeartParticle.particleTimescale = 1.0f;   
                HeartParticle.lifetimeColor = OriginColor;
            }
        }

        private bool IsScaleDirty = false;

        /// <summary>
        /// 停止所有Fsm跟音源
        /// </summary>
        public void Stop()
        {
            foreach (PlayMakerFSM Fsm in m_Fsms)
            {
                Fsm.SendEvent("Stop");
            }         
            if (m_Audio.isPlaying)
            {
                m_Audio.Stop();
            }

            if (HeartParticle != null)
            {
                // The particle object stays active; only its looping is switched off.
                HeartParticle.loop = false;
            }
        }
    }

}

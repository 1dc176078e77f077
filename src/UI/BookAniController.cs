/*
 * Plays a page-turn animation on a book UI and coordinates the PlayMaker FSMs for the pen, font,
 * head, text, wax and book layers. SwitchByName starts the named Animator state with a matching
 * audio pitch, stops or fades the overlay FSMs, then enables the image and sets PlayAni. Update
 * waits for the image to be disabled and then sends "Begin" to the overlays once. The wax and
 * devil-head layers take part only when winCount / 2 is above 5 and far enough ahead of the
 * current head image.
 */
using UnityEngine;

namespace UI
{
    public class BookAniController : MonoBehaviour
    {
        public Animator ani;
        public AudioSource AudioPlay;
        public HeadImageHelper HeadImagePool;

        private UnityEngine.UI.Image m_AniImage;
        public PlayMakerFSM PenFsm;
        public PlayMakerFSM FontFsm;
        public PlayMakerFSM HeadFsm;
        public PlayMakerFSM DevilHeadFsm;
        public PlayMakerFSM TextFsm;
        public PlayMakerFSM WaxFsm;
        public PlayMakerFSM BookFsm;

        /// <summary>
        /// SwitchByName sets this, and Update clears it once the Begin events have been sent.
        /// </summary>
        public bool PlayAni = false;

        // Use this for initialization
        void Awake()
        {
            m_AniImage = GetComponent<UnityEngine.UI.Image>();
        }
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (!PlayAni)
                return;

            // The Begin events go out on the first frame after the image is disabled. PlayAni is
            // then cleared so they are not repeated.
            if (!m_AniImage.enabled)
            {
                PenFsm.SendEvent("Begin");
                FontFsm.SendEvent("Begin");
                HeadFsm.SendEvent("Begin");
                TextFsm.SendEvent("Begin");

                // For example, winCount 14 gives level 7 and (7 - 5) * 2 = 4, so wax and book
                // start while CurrentHeadImageIndex is below 4.
                if (UserData.UserDataHelper.Instatce.winCount / 2 > 5 &&
                    ((UserData.UserDataHelper.Instatce.winCount / 2 - 5) * 2 > HeadImagePool.CurrentHeadImageIndex))
                {
                    WaxFsm.SendEvent("Begin");
                    BookFsm.SendEvent("Begin");
                }
                PlayAni = false;
            }
        }

        public void OnTouchWaxDown(UnityEngine.UI.Image UIImage)
        {
            if (UserData.UserDataHelper.Instatce.winCount/ 2 > 5 && ((UserData.UserDataHelper.Instatce.winCount / 2 - 5) * 2 > HeadImagePool.CurrentHeadImageIndex))
            {
                // A touch is ignored while the pen FSM is busy or animator layer 0 is not in Idle.
                if (PenFsm.Fsm.ActiveStateName != "Wait" || !ani.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                    return;

                UIImage.sprite = HeadImagePool.GetCurrentDevilSprite();

                DevilHeadFsm.SendEvent("Begin");
                Utility.DebugUtils.Log("Touch Wax");
                
            }
            
        }

        public void OnTouchWaxUp(UnityEngine.UI.Image UIImage)
        {

            // On release, a running devil head is stopped and an idle one fades to zero.
            if (DevilHeadFsm.Fsm.ActiveStateName != "Wait")
                DevilHeadFsm.SendEvent("Stop");
            else
                DevilHeadFsm.SendEvent("AlphaToZero");
            
            Utility.DebugUtils.Log("Touch Wax");
        }
        public void SwitchByName(string name, int speed = 1,bool runOtherAni = true)
        {
            ani.Play(name);
            // The pitch follows speed: 1 gives 1.0, 2 gives 1.5, 0 gives 0.5.
            AudioPlay.pitch = 0.5f + (speed / 2.0f);
            AudioPlay.Play();
            ani.speed = speed;

            if (!runOtherAni)
                return;

            // If any layer is still busy, all fade-outs are cut to 0.1 s. The busy layers get Stop
            // and the idle ones get AlphaToZero.
            if (PenFsm.Fsm.ActiveStateName != "Wait" || FontFsm.Fsm.ActiveStateName != "Wait" 
                || HeadFsm.Fsm.ActiveStateName != "Wait" || BookFsm.Fsm.ActiveStateName != "Wait")
            {
                FontFsm.FsmVariables.GetFsmFloat("FadeOutDuration").Value = 0.1f;
                HeadFsm.FsmVariables.GetFsmFloat("FadeOutDuration").Value = 0.1f;
                TextFsm.FsmVariables.GetFsmFloat("FadeOutDuration").Value = 0.1f;
                WaxFsm.FsmVariables.GetFsmFloat("FadeOutDuration").Value = 0.1f;
                BookFsm.SendEvent("Stop");
                PenFsm.SendEvent("Stop");

                FontFsm.SendEvent("Stop");
                TextFsm.SendEvent("Stop");

               

                if (HeadFsm.Fsm.ActiveStateName != "Wait")
                    HeadFsm.SendEvent("Stop");
                else
                    HeadFsm.SendEvent("AlphaToZero");

                if (TextFsm.Fsm.ActiveStateName != "Wait")
                    TextFsm.SendEvent("Stop");
                else
                    TextFsm.SendEvent("AlphaToZero");

                if (WaxFsm.Fsm.ActiveStateName != "Wait")
                    WaxFsm.SendEvent("Stop");
                else
                    WaxFsm.SendEvent("AlphaToZero");
            }
            else
            {
                // The back-page animation fades font and head over 0.5 s, and other animations
                // over 0.2 s. Text and wax always fade instantly.
                if (name == "BackPageAnimation")
                {
                    FontFsm.FsmVariables.GetFsmFloat("FadeOutDuration").Value = 0.5f;
                    HeadFsm.FsmVariables.GetFsmFloat("FadeOutDuration").Value = 0.5f;
                    TextFsm.FsmVariables.GetFsmFloat("FadeOutDuration").Value = 0f;
                    WaxFsm.FsmVariables.GetFsmFloat("FadeOutDuration").Value = 0f;
                }
                else
                {
                    FontFsm.FsmVariables.GetFsmFloat("FadeOutDuration").Value = 0.2f;
                    HeadFsm.FsmVariables.GetFsmFloat("FadeOutDuration").Value = 0.2f;
                    TextFsm.FsmVariables.GetFsmFloat("FadeOutDuration").Value = 0f;
                    WaxFsm.FsmVariables.GetFsmFloat("FadeOutDuration").Value = 0f;
                }
                FontFsm.SendEvent("AlphaToZero");
                HeadFsm.SendEvent("AlphaToZero");
                TextFsm.SendEvent("AlphaToZero");
                WaxFsm.SendEvent("AlphaToZero");
            }


       

            // Enabling the image re-arms the wait in Update.
            m_AniImage.enabled = true;
            PlayAni = true;
        }
    }
}

/*
 * Spinning selection wheel. OnEnable lays the live items evenly around a circle. OnTouchClick
 * picks a random target and starts a state machine in Update: decelerate, overshoot the target by
 * OffsetAngle, swing back, then creep forward and snap. The wheel then reports the chosen item's
 * Index to PlayMakerStatusController. Item 0 always takes part, and item i only while
 * check_AI_alive(i-1) is true.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    public class WheelScript : MonoBehaviour
    {
        public WheelItem[] WheelItems;
        public float AngleRange;
        public float Radius = 231;
        public float MaxSpeed;
        public float MinSpeed;
        public float MinuSpeed;
        public float OffsetAngle = 5;
        public Transform ai_1_pos, ai_2_pos;
        public AudioSource EffectSound;
        /// <summary>
        /// Degrees turned since the last tick sound; it resets every slice of 360/count degrees.
        /// </summary>
        float m_SoundAngle;

        float m_CurrentSpeed;
        /// <summary>
        /// Distance turned since the current state began; every state change resets it to 0.
        /// </summary>
        float m_CurrentAngle;
        int m_CurrentTopIndex;
        /// <summary>
        /// Angle still to travel from the wheel's rotation at the start of Stoping to the target,
        /// kept in [0, 360).
        /// </summary>
        float m_DistanceAngle;
        WheelState m_CurrentState;
        List<WheelItem> m_LifeWheelItems = new List<WheelItem>();
        
        public enum WheelState
        { 
            Idle,
            Run,
            SlowDown,
            Stoping,
            Back,
            Forward,
            End
        }

        /// <summary>
        /// This writes indexes 0 to 2 directly, so WheelItems needs at least three entries. Items 1
        /// and 2 show the first otherFace of the AIchangeFace under each AI's first child.
        /// </summary>
        void Start()
        {
            if (ai_1_pos != null)
            {
                WheelItems[1].Element.GetComponent<UnityEngine.UI.Image>().sprite = ai_1_pos.transform.GetChild(0).gameObject.GetComponentInChildren<AIchangeFace>().otherFace[0];
            }

            if (ai_2_pos != null)
            {
                WheelItems[2].Element.GetComponent<UnityEngine.UI.Image>().sprite = ai_2_pos.transform.GetChild(0).gameObject.GetComponentInChildren<AIchangeFace>().otherFace[0];
            }
            WheelItems[0].Index = 0;
            WheelItems[1].Index = 1;
            WheelItems[2].Index = 2;

            
        }

        void OnEnable()
        {

            m_LifeWheelItems.Clear();


            for (int i = 0; i < WheelItems.Length; i++)
            {
                // Entry i > 0 maps to AI i-1; the first entry is always live.
                if (i == 0 || PlayMakerStatusController.instance.check_AI_alive(i-1) == true)
                {
                    WheelItems[i].Element.gameObject.SetActive(true);
                    m_LifeWheelItems.Add(WheelItems[i]);
                }
                else
                {
                    WheelItems[i].Element.gameObject.SetActive(false);
                }
            }


            for (int i = 0; i < m_LifeWheelItems.Count; i++)
            {
                // Integer division spaces the live items: three live items sit at 0, 120 and 240
                // degrees, and two sit at 0 and 180. Min/Max mark a window of ±AngleRange around
                // each angle.
                m_LifeWheelItems[i].Angle = (360 / m_LifeWheelItems.Count) * i;

                m_LifeWheelItems[i].Max = m_LifeWheelItems[i].Angle + AngleRange;
                m_LifeWheelItems[i].Min = m_LifeWheelItems[i].Angle - AngleRange;

                // Angle 0 lands at (0, 0, -Radius), and the item is turned by -Angle to face
                // outward from the centre.
                float x = Mathf.Sin(m_LifeWheelItems[i].Angle * Mathf.PI / 180f) * Radius;
                float z = -1f * Mathf.Cos(m_LifeWheelItems[i].Angle * Mathf.PI / 180f) * Radius;
                m_LifeWheelItems[i].Element.transform.localPosition = new Vector3(x, 0, z);
                m_LifeWheelItems[i].Element.transform.localEulerAngles = new Vector3(0, -1f * m_LifeWheelItems[i].Angle, 0);
            }

            if (m_LifeWheelItems.Count != WheelItems.Length)
            {
                // When some items are hidden the spacing changes, so the wheel is reset to 0 to
                // line up with item 0.
                transform.localEulerAngles = new Vector3(0, 0, 0);        
            }

            m_CurrentState = WheelState.Idle;
        }

        void Update()
        {
            if (m_CurrentState == WheelState.Idle || m_CurrentState == WheelState.End)
                return;

            m_CurrentAngle += m_CurrentSpeed * Time.deltaTime;
            m_SoundAngle += m_CurrentSpeed * Time.deltaTime;
            // During SlowDown the tick plays on every slice. In the other states it plays only if
            // the previous tick has finished.
            if (m_SoundAngle >= (360 / m_LifeWheelItems.Count))
            {
                m_SoundAngle = 0;
                if (m_CurrentState == WheelState.SlowDown)
                {
                    EffectSound.Play();
                }
                else if (!EffectSound.isPlaying)
                {
                    EffectSound.Play();
                }
            }


            if (m_CurrentState != WheelState.Back)
            {
                transform.Rotate(new Vector3(0, m_CurrentSpeed * Time.deltaTime, 0));
            }
            else
            {
                // Back is the only state that turns the wheel in reverse.
                transform.Rotate(new Vector3(0, -m_CurrentSpeed * Time.deltaTime, 0));
            }


            if (m_CurrentState == WheelState.SlowDown)
            {
                m_CurrentSpeed -= (MinuSpeed * Time.deltaTime);
                if (m_CurrentSpeed < MinSpeed)
                {
                    m_CurrentSpeed = MinSpeed;
                }
                // Leaves SlowDown only when the speed has bottomed out and the wheel has turned at
                // least five times the target's angle; for target angle 0 only the speed condition
                // matters.
                if (m_CurrentAngle >= (m_LifeWheelItems[m_CurrentTopIndex].Angle * 5) && m_CurrentSpeed == MinSpeed)
                {
                    m_CurrentState = WheelState.Stoping;
                    m_DistanceAngle = m_LifeWheelItems[m_CurrentTopIndex].Angle - transform.localEulerAngles.y;
                    // Example: target 240 with the wheel at 300 gives -60, which wraps to 300
                    // degrees still to go.
                    if (m_DistanceAngle < 0)
                        m_DistanceAngle += 360;
                    m_CurrentAngle = 0;
                }
            }
            else if (m_CurrentState == WheelState.Stoping)
            {
                m_CurrentSpeed -= (MinuSpeed / 2 * Time.deltaTime);
                if (m_CurrentSpeed < (MinSpeed / 2))
                {
                    m_CurrentSpeed = (MinSpeed / 2);
                }
                // Runs OffsetAngle past the target.
                if (m_CurrentAngle >= (m_DistanceAngle + OffsetAngle))
                {

                    m_CurrentState = WheelState.Back;
                    m_CurrentAngle = 0;
                }
            }
            else if (m_CurrentState == WheelState.Back)
            {
                m_CurrentSpeed -= (MinuSpeed / 2 * Time.deltaTime);
                if (m_CurrentSpeed < (MinSpeed / 6))
                {
                    m_CurrentSpeed = (MinSpeed / 6);
                }
                // Swings back 2 × OffsetAngle, stopping OffsetAngle short of the target.
                if (m_CurrentAngle > OffsetAngle * 2)
                {
                    m_CurrentState = WheelState.Forward;
                    m_CurrentAngle = 0;
                }
            }
            else if (m_CurrentState == WheelState.Forward)
            {
                m_CurrentSpeed -= (MinuSpeed / 2 * Time.deltaTime);
                if (m_CurrentSpeed < (MinSpeed / 8))
                {
                    m_CurrentSpeed = (MinSpeed / 8);
                }
                // Creeps forward until it passes the target angle after moving at least 0.9 ×
                // OffsetAngle, then snaps exactly onto the target.
                if (transform.localEulerAngles.y > m_LifeWheelItems[m_CurrentTopIndex].Angle && m_CurrentAngle > (OffsetAngle * 0.9))
                {
                    transform.localEulerAngles = new Vector3(0, m_LifeWheelItems[m_CurrentTopIndex].Angle, 0);
                    m_CurrentState = WheelState.End;

                    // Reports the item's own Index rather than its position among the live items,
                    // because hidden items shift those positions.
                    PlayMakerStatusController.instance.choiceStart(m_LifeWheelItems[m_CurrentTopIndex].Index);

                    PlayMakerStatusController.instance.isStart = true;
                }
            }

        }

        public void OnTouchClick()
        {
            // A wheel in End never returns to Idle here; only OnEnable resets the state.
            if (m_CurrentState != WheelState.Idle)
                return;

            // Integer Random.Range excludes the upper bound, so any live position can be chosen.
            m_CurrentTopIndex = Random.Range(0, m_LifeWheelItems.Count);
            Utility.DebugUtils.Log("Select :" + m_CurrentTopIndex);
            m_CurrentState = WheelState.SlowDown;
            m_CurrentAngle = 0;
            m_CurrentSpeed = MaxSpeed;

        }

        /// <summary>
        /// Finds the live item whose [Min, Max) window holds the wheel's current Y angle and moves
        /// it to the last sibling slot, so it draws above the others.
        /// </summary>
        void SwitchOrder()
        {

            Transform sTarget = null;

            for (int i = 0; i < m_LifeWheelItems.Count; i++)
            {
                float angle = transform.localEulerAngles.y;
                // Handles a window that crosses 0: with Min -10, an angle of 355 exceeds 350 and
                // becomes -5, which falls inside.
                if(m_LifeWheelItems[i].Min <0 && angle > m_LifeWheelItems[i].Min+360)
                {
                    angle -= 360;
                }
                if (angle >= m_LifeWheelItems[i].Min && angle < m_LifeWheelItems[i].Max)
                {
                    sTarget = (m_LifeWheelItems[i].Element.transform);
                    break;
                }              
                
            }

            if (sTarget != null)
            {
                sTarget.SetSiblingIndex(m_LifeWheelItems.Count);
            }
            else
            {
                    Utility.DebugUtils.Log("Someting is happened");
            }
        }
    }

    [System.Serializable]
    public class WheelItem
    {
        public GameObject Element;

        /// <summary>
        /// Angle, Min, Max and Index are filled at runtime by WheelScript, so they are hidden in
        /// the inspector.
        /// </summary>
        [HideInInspector]
        public float Angle;

        [HideInInspector]
        public float Min;
        [HideInInspector]
        public float Max;
        [HideInInspector]
        public int Index;
    }
}

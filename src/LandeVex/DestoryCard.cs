/*
 * Dissolves a sprite. Setting IsRun to true swaps in FadeMaterial, resets its _SliceAmount to 0
 * and plays the AudioSource, and Update then raises _SliceAmount by FadeSpeed per second. At 1 the
 * object is deactivated, AlphaMaterial is restored and IsRun returns to false, which is the signal
 * Card waits for. With FadeSpeed 1 this takes about one second.
 */
using UnityEngine;

namespace LandeVex
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class DestoryCard : MonoBehaviour
    {
        public Material FadeMaterial;
        public Material AlphaMaterial;
        public float FadeSpeed = 1f;
        private bool m_IsRun;
        private SpriteRenderer m_Render;
        private float m_SliceAmount;
        private PlayMakerFSM m_DestoryPathFsm;
        private AudioSource m_AudioSource;
        public bool IsRun
        {
            get { return m_IsRun; }
            set
            {
                m_IsRun = value;
                if (m_IsRun == true)
                {

                    if (m_Render != null)
                    {
                        m_Render.material = FadeMaterial;
                        // Renderer.material gives this renderer its own material instance, so the
                        // slice value set here affects only this card.
                        m_Render.material.SetFloat("_SliceAmount", 0);
                        m_SliceAmount = 0;
                    }
                    if (m_AudioSource != null)
                    {
                        m_AudioSource.Play();
                    }
                }
            }
        }

        void Start()
        {
            m_Render = GetComponent<SpriteRenderer>();
            m_DestoryPathFsm = this.GetComponentInChildren<PlayMakerFSM>();
            m_AudioSource = GetComponent<AudioSource>();
        }

        void Update()
        {
            if (m_IsRun && m_Render != null)
            {
                m_SliceAmount += Time.deltaTime * FadeSpeed;
                m_Render.material.SetFloat("_SliceAmount", m_SliceAmount);
                if (m_SliceAmount >= 1f)
                {
                    this.gameObject.SetActive(false);
                    m_Render.material = AlphaMaterial;
                    m_IsRun = false;
                }
            }
        }
    }

}

/*
 * Steps through a sequence of DLC screens. Once DelayTime seconds have passed, a left click fades
 * out the current screen's FSM and advances the index, and then the delay starts again.
 */
using UnityEngine;
using UnityEngine.UI;
using Achievement;

public class DLCUIControl : MonoBehaviour {

    private const string DLCAchi = "YOUR_ACHIEVEMENT_ID";


    public Image[] All_Textures;
    public PlayMakerFSM[] All_Fsm;

    private int t_Index;

    private float Timer;

    public float DelayTime = 2.0f;


	// Use this for initialization
	void Start () {
        Timer = DelayTime;

	}
	
	// Update is called once per frame
	void Update () 
    {

        // The timer keeps running below zero until a click arrives, so a click is accepted on any
        // frame after the delay.
        Timer -= Time.deltaTime;

        if (Timer <= 0)
        {
            if (Input.GetMouseButtonDown(0))
            {
                All_Fsm[t_Index].SendEvent("doFadeOut");

                if (t_Index < All_Textures.Length)
                {
                    t_Index++;
                }

                Timer = DelayTime;
            }         

        }
	}

    private void UnlockDLCAchi()
    {
        // Reports the DLC achievement through the achievement helper, using the DLCAchi id.
        GooglePlayAchi.Instance.UnlockAchi(DLCAchi);
    }
}

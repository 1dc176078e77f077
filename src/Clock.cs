/*
 * Thin wrapper that starts and stops a clock animation through PlayMaker FSM events. It exposes
 * itself through a static instance that is only assigned in Start.
 */
using UnityEngine;
using UserData;

public class Clock : MonoBehaviour {

    public static Clock instance;
	public PlayMakerFSM AniFsm;
    public GameObject Arrow;

	// Use this for initialization
	void Start () 
    {
        instance=this;
	}
	
    public void StartClock()
    {
        
        AniFsm.SendEvent("Begin");
    }

    public void StopClock()
    {
        AniFsm.SendEvent("Stop");
    }

    //取得箭頭回正的角度
    public Vector3 GetAngleForBackAni()
    {
        // Angle that turns the arrow back to 180 degrees, wrapped into 0–360: an arrow at 270
        // gives -90, which is returned as 270.
        Vector3 t_angle = new Vector3(0, 0, 180f);
        t_angle.z -= Arrow.transform.localRotation.eulerAngles.z;
        if (t_angle.z < 0)
        {
            t_angle.z = 360f + t_angle.z;
        }
        return t_angle;
    }
}

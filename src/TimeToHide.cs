/*
 * Counts timer down each frame, then deactivates the object and resets timer to 2, so the
 * countdown starts again whenever the object is re-enabled.
 */
using UnityEngine;

public class TimeToHide : MonoBehaviour {

    public float timer = 2;

    void Update()
    {
        if(timer > 0)
            timer -= Time.deltaTime;
        if (timer < 0)
        {
            timer = 2;
            gameObject.SetActive(false);
        }
    }
}

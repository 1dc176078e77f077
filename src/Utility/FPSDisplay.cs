using UnityEngine;

namespace Utility
{
    public class FPSDisplay : MonoBehaviour
    {
        public Color FontColor = Color.white;
        // Use this for initialization
        void Start()
        {
            // The 30 fps cap is app-wide and stays after this object deactivates itself.
            Application.targetFrameRate = 30;
            gameObject.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {

        }
        void OnGUI()
        {
        }
    }
}

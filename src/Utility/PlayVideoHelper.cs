/*
 * After DelayTime seconds, plays VideoName full-screen through Handheld once. It then records
 * SkipOpeningMovie as 1 and loads the Menu scene. On later runs the player can cancel the video
 * with input, unless IsAllowAlwayHidden keeps the controls hidden.
 */
using UnityEngine;
using System.Collections;

namespace Utility
{
    public class PlayVideoHelper : MonoBehaviour
    {
        public string VideoName;
        public float DelayTime;
        public bool IsAllowAlwayHidden;

        FullScreenMovieControlMode m_ControlMode = FullScreenMovieControlMode.Hidden;
        int m_VideoState = 0;
        void Start()
        {
            // 1 is set only after a previous playback; a missing key reads as -999 and keeps
            // controls hidden.
            if (UserData.UserDataHelper.Instatce.GetIntUserDataByKey(UserData.UserDataHelper.SkipOpeningMovie) == 1 && IsAllowAlwayHidden == false)
            {
                m_ControlMode = FullScreenMovieControlMode.CancelOnInput;
            }
            else
            {
                m_ControlMode = FullScreenMovieControlMode.Hidden;
            }
        }

        void Update()
        {
            if (m_VideoState == 0)
            {
                if (DelayTime <= 0)
                {
                    PlayVideo(VideoName);
                    // Moving past state 0 stops Update from starting playback again.
                    ++m_VideoState;
                }
                else
                {
                    DelayTime -= Time.deltaTime;
                }

            }
        }

        private void PlayVideo(string videoPath)
        {
            StartCoroutine(PlayStreamingVideo(videoPath));

        }
        IEnumerator PlayStreamingVideo(string url)
        {
            
            Handheld.PlayFullScreenMovie(url, Color.black, m_ControlMode, FullScreenMovieScalingMode.AspectFill);
            yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
            DebugUtils.Log("Video playback completed.");
            // Reaching this point marks the video as watched, which enables cancel-on-input next
            // time.
            UserData.UserDataHelper.Instatce.SetIntUserDataByKey(UserData.UserDataHelper.SkipOpeningMovie, 1);
            Application.LoadLevel("Menu");
        }

        public void OnEnd()
        {
			// Goes to Menu without setting SkipOpeningMovie.
			Application.LoadLevel("Menu");
        }
    }

}

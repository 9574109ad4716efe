/*
 * Plays a configured sound, music or ambience when the Button on the same GameObject is clicked.
 * In Start, TriggerSound is added as a runtime listener unless a persistent listener with that
 * method name is already set, so a click does not trigger it twice.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LorvaTor.Audio
{
    public class AudioTrigger : MonoBehaviour
    {
        #region Private Members

        [SerializeField] private EAudioType SoundCategory;
        [SerializeField] private string AudioID;
        /// <summary>
        /// Used only for music and ambience. When the same ID is already playing, it is stopped
        /// before being played again.
        /// </summary>
        [SerializeField] private bool StopPreviousSound = true;

        #endregion Private Members

        #region Public Types

        public enum EAudioType
        {
            Sound,
            Music,
            Ambience
        }

        #endregion Public Types

        #region Private Methods

        /// <summary>
        /// Without a Button on this GameObject, nothing is hooked up and TriggerSound never runs.
        /// </summary>
        public void Start()
        {
            Button lButton = GetComponent<Button>();
            if (lButton != null)
            {
                for (int i = 0; i < lButton.onClick.GetPersistentEventCount(); i++)
                {
                    // Matches any persistent listener whose method name is TriggerSound, on
                    // whatever target.
                    if (lButton.onClick.GetPersistentMethodName(i).Equals("TriggerSound"))
                    {
                        return;
                    }
                }
                lButton.onClick.AddListener(TriggerSound);
            }
        }

        private void TriggerSound()
        {
            // An empty or null AudioID makes the click do nothing.
            if (string.IsNullOrEmpty(AudioID))
                return;
            switch (SoundCategory)
            {
                case EAudioType.Sound:
                    PlaySound();
                break;
                case EAudioType.Music:
                    PlayMusic();
                break;
                case EAudioType.Ambience:
                    PlayAmbience();
                break;
            }
        }

        private void PlaySound()
        {
            AudioInterface.PlaySound(AudioID);
        }

        private void PlayMusic()
        {
            // Example: music with this ID is playing. With StopPreviousSound true it is stopped
            // and then restarted; with false, PlayMusic is called while it still plays.
            if (AudioInterface.IsMusicPlaying(AudioID) && StopPreviousSound)
            {
                AudioInterface.StopMusic();
            }
            AudioInterface.PlayMusic(AudioID);
        }

        private void PlayAmbience()
        {
            if (AudioInterface.IsAmbiencePlaying(AudioID) && StopPreviousSound)
            {
                AudioInterface.StopAmbience(0f);
            }
            AudioInterface.PlayAmbience(AudioID);
        }

        #endregion Private Methods
    }
}

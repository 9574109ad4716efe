/*
 * Static facade over AudioController for music, ambience, sound effects, volumes and global pause.
 * Calls that start audio wrap the returned AudioObject in an AudioObj component, exposed as
 * IAudioObj, so callers can control the sound and be told when it finishes. Stop, pause and resume
 * calls for music and ambience log a warning when the controller reports nothing to act on.
 * IsAudioPaused records only the PauseAllAudio and ResumeAllAudio calls made here. Volume for
 * playing items is clamped to 0..1 before it is applied.
 */
using System;
using UnityEngine;

namespace LorvaTor.Audio
{
    public static class AudioInterface
    {
        #region Private Members

        #region Private Class

        /// <summary>
        /// Lives as a component on the AudioObject's own GameObject, so one wrapper exists per
        /// GameObject and Create reuses it.
        /// </summary>
        private class AudioObj : MonoBehaviour, IAudioObj
        {
            #region Public Events

            public event Action<IAudioObj> CompletelyPlayed;

            #endregion

            #region Private Fields

            /// <summary>
            /// ID captured at Create time; IsValid compares it with the object's current ID to
            /// notice the object now plays something else.
            /// </summary>
            private string m_AudioId;

            private AudioObject m_AudioObject;

            #endregion

            #region Public Methods

            /// <summary>
            /// Returns null for a null object. Reusing the component resets CompletelyPlayed, so
            /// subscribers from an earlier sound are dropped, and the completion delegate is
            /// assigned rather than added, replacing any earlier one.
            /// </summary>
            public static AudioObj Create(AudioObject aObj)
            {
                if (aObj == null)
                    return null;

                var result = aObj.gameObject.GetComponent<AudioObj>();
                if (result == null)
                {
                    result = aObj.gameObject.AddComponent<AudioObj>();
                }
                result.m_AudioObject                       = aObj;
                result.m_AudioId                           = aObj.audioID;
                result.CompletelyPlayed                    = null;
                aObj.completelyPlayedDelegate              = result.OnSoundCompleted;
                return result;
            }

            /// <summary>
            /// Reads the live ID from the AudioObject, not the captured m_AudioId. Like the members
            /// below, it needs m_AudioObject, which IsValid clears.
            /// </summary>
            public string AudioID
            {
                get { return m_AudioObject.audioID; }
            }

            /// <summary>
            /// Once the object is inactive or carries a different audio ID, the reference is
            /// cleared for good. From then on IsValid stays false and the forwarding members have
            /// no object to use.
            /// </summary>
            public bool IsValid
            {
                get
                {
                    if (m_AudioObject != null)
                    {
                        if (!m_AudioObject.gameObject.activeSelf || m_AudioObject.audioID != m_AudioId)
                        {
                            m_AudioObject = null;
                        }
                    }

                    return m_AudioObject != null;
                }
            }

            public float Volume
            {
                get { return m_AudioObject.volume; }
                set { m_AudioObject.volume = value; }
            }
            public void Play(float aDelay = 0f)
            {
                m_AudioObject.Play(aDelay);
            }

            public void Stop()
            {
                m_AudioObject.Stop();
            }

            public void Stop(float aFadeOutLength)
            {
                m_AudioObject.Stop(aFadeOutLength);
            }

            public void Stop(float aFadeOutLength, float aStartToFadeTime)
            {
                m_AudioObject.Stop(aFadeOutLength, aStartToFadeTime);
            }

            public void Pause()
            {
                m_AudioObject.Pause();
            }

            public void Pause(float aFadeOutTime)
            {
                m_AudioObject.Pause(aFadeOutTime);
            }

            public void Resume(float aFadeInTime)
            {
                m_AudioObject.Unpause(aFadeInTime);
            }
            public bool IsPaused()
            {
                return m_AudioObject.IsPaused();
            }

            /// <summary>
            /// LoopSubitem counts as looping and PlayOnce does not. For any other mode, only a
            /// loopSequenceCount of 0 counts as looping, so a count of 3 returns false.
            /// </summary>
            public bool IsLooping()
            {
                var lLoopMode = m_AudioObject.audioItem.Loop;
                if (lLoopMode == AudioItem.LoopMode.LoopSubitem)
                    return true;
                if (lLoopMode == AudioItem.LoopMode.PlayOnce)
                    return false;

                if (m_AudioObject.audioItem.loopSequenceCount == 0)
                    return true;
                return false;
            }

            /// <summary>
            /// True while the start time still lies ahead of AudioController.systemTime, that is,
            /// while the play delay has not elapsed.
            /// </summary>
            public bool IsWaitingToPlay()
            {
                return (m_AudioObject.startedPlayingAtTime - AudioController.systemTime) > 0;
            }

            /// <summary>
            /// Adds any remaining start delay, floored at 0, to timeUntilEnd. A start 2 s ahead
            /// with timeUntilEnd 5 gives 7, and a sound already started gives 5.
            /// </summary>
            public float GetRemainingPlayTime()
            {
                var lStartingDelay = Math.Max(m_AudioObject.startedPlayingAtTime - AudioController.systemTime, 0);
                return m_AudioObject.timeUntilEnd + (float)lStartingDelay;
            }
            
            public bool IsPlaying()
            {
                return m_AudioObject.IsPlaying();
            }

            /// <summary>
            /// Raises CompletelyPlayed with this wrapper, then unhooks from the AudioObject, so
            /// completion is reported once per Create.
            /// </summary>
            private void OnSoundCompleted(AudioObject aCompleted)
            {
                if (CompletelyPlayed != null)
                {
                    if (CompletelyPlayed != null)
                        CompletelyPlayed.Invoke(this);
                }
                m_AudioObject.completelyPlayedDelegate -= OnSoundCompleted;
            }

            #endregion
        }
        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Set only by PauseAllAudio and ResumeAllAudio, not by the music, ambience or sound
        /// methods.
        /// </summary>
        public static bool IsAudioPaused { get; private set; }

        #endregion Properties

        #region Public Methods

        //Resume all audio
        public static void ResumeAllAudio(float aFadeIn = 0f)
        {
            AudioController.UnpauseAll(aFadeIn);
            IsAudioPaused = false;
        }

        //Pause all audio
        public static void PauseAllAudio(float aFadeOut = 0f)
        {
            AudioController.PauseAll(aFadeOut);
            IsAudioPaused = true;
        }

        //Play the music media
        public static IAudioObj PlayMusic(string aAudioId, float aVolume = 1f, float aDelay = 0f,
            float aStartTime = 0)
        {
            // A null result from the controller means no music started, and null is passed back
            // instead of a wrapper.
            var lResult = AudioController.PlayMusic(aAudioId, aVolume, aDelay, aStartTime);
            if (lResult == null)
                return null;
            return AudioObj.Create(lResult);
        }

        //Check if any music is playing
        public static bool IsMusicPlaying()
        {
            return AudioController.GetCurrentMusic() != null;
        }

        //Check if a specific music is playing
        public static bool IsMusicPlaying(string aMusicID)
        {
            // Compares IDs with case-sensitive string Equals and does not check IsPaused.
            return AudioController.GetCurrentMusic() != null && AudioController.GetCurrentMusic().audioID.Equals(aMusicID);

        }

        //Stop the playing music
        public static void StopMusic(float aFadeOut = 0)
        {
            // The controller returns false when no music was playing; only a warning is logged.
            var success = AudioController.StopMusic(aFadeOut);
            if (!success)
                Debug.LogWarning("Stop Music was called but no music was playing");
        }

        //Resume paused music
        public static void ResumeMusic(float fadeIn = 0)
        {
            var success = AudioController.UnpauseMusic(fadeIn);
            if (!success)
                Debug.LogWarning("Resume Music was called but no music was paused");
        }

        //Pause playing music
        public static void PauseMusic(float fadeOut = 0)
        {
            var success = AudioController.PauseMusic(fadeOut);
            if (!success)
                Debug.LogWarning("Resume Music was called but no music was paused");
        }

        //Checks if the music is marked as paused
        public static bool IsMusicPaused()
        {
            return AudioController.IsMusicPaused();
        }

        //Play the ambient sound
        public static IAudioObj PlayAmbience(string audioID, float volume = 1, float delay = 0, float startTime = 0)
        {
            var lObj = AudioController.PlayAmbienceSound(audioID, volume, delay, startTime);
            if (lObj == null)
                return null;
            return AudioObj.Create(lObj);
        }

        //Stop the ambience if it is playing
        public static void StopAmbience(float fadeOut)
        {
            // Unlike the other stop methods, the fade-out length has no default and must be given.
            bool success = AudioController.StopAmbienceSound(fadeOut);
            if (!success)
                Debug.LogWarning("Stop Ambience was called but no ambience sound was playing");
        }

        //Resume the current ambience if it is paused
        public static void ResumeAmbience(float fadeIn = 0)
        {
            bool success = AudioController.UnpauseAmbienceSound(fadeIn);
            if (!success)
                Debug.LogWarning("Resume Ambience was called but no ambience sound was paused");
        }

        //Pause the ambience if it is playing
        public static void PauseAmbience(float fadeOut = 0)
        {
            bool success = AudioController.PauseAmbienceSound(fadeOut);
            if (!success)
                Debug.LogWarning("Resume Ambience was called but no ambience sound was paused");
        }

        //Return true if the current ambience is paused
        public static bool IsAmbiencePaused()
        {
            return AudioController.IsAmbienceSoundPaused();
        }

        //Check if the ambience is playing
        public static bool IsAmbiencePlaying()
        {
            AudioObject lAmbianceSound = AudioController.GetCurrentAmbienceSound();
            // A paused ambience counts as not playing.
            return lAmbianceSound != null && !lAmbianceSound.IsPaused();
        }

        //Check if a specific ambience is playing
        public static bool IsAmbiencePlaying(string aAmbianceID)
        {
            AudioObject lAmbianceSound = AudioController.GetCurrentAmbienceSound();
            return lAmbianceSound != null && !lAmbianceSound.IsPaused() && lAmbianceSound.audioID.Equals(aAmbianceID);
        }

        //Play sound effect without cue control
        public static IAudioObj PlaySound(string aAudioID, float aVolume = 1, float aDelay = 0, float aStartTime = 0, Action<IAudioObj> aCompletelyPlayedCallback= null)
        {
            // The callback is added after Create, which has already cleared earlier subscribers,
            // so only this caller's callback fires on completion.
            var lResult = AudioController.Play(aAudioID, aVolume, aDelay, aStartTime);
            if (lResult == null)
                return null;
            var lAudioObj = AudioObj.Create(lResult);
            if (lAudioObj != null && aCompletelyPlayedCallback != null)
            {
                lAudioObj.CompletelyPlayed += aCompletelyPlayedCallback;
            }
            return lAudioObj;
        }
        
        public static void PauseSound(string aAudioId)
        {
            // Pauses every object the controller lists for this ID, with false as the second
            // argument.
            var list = AudioController.GetPlayingAudioObjects(aAudioId, false);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Pause();
            }
        }
        
        //Resume paused effect without cue control
        public static void ResumeSound(string aAudioId)
        {
            // Queries with true where PauseSound passes false, then unpauses only the objects
            // whose IsPaused is true.
            var list = AudioController.GetPlayingAudioObjects(aAudioId, true);
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].IsPaused())
                {
                    list[i].Unpause();
                }
            }
        }
        
        //Stop the specific effect
        public static void StopSound(string audioID, float fadeOutLength = -1f)
        {
            // The default -1 is passed to the controller unchanged.
            AudioController.Stop(audioID, fadeOutLength);
        }

        //is audio playing 
        public static bool IsPlaying(string audioID)
        {
            return AudioController.IsPlaying(audioID);
        }
        //EnableMusic
        public static void EnableMusic()
        {
            AudioController.EnableMusic(true);
        }

        //Disable music
        public static void DisableMusic()
        {
            AudioController.EnableMusic(false);
        }

        public static void EnableAmbience()
        {
            AudioController.EnableAmbienceSound(true);
        }

        public static void DisableAmbience()
        {
            AudioController.EnableAmbienceSound(false);
        }
        
        public static void MuteSounds()
        {
            AudioController.MuteSound(true);
        }

        public static void UnmuteSounds()
        {
            AudioController.MuteSound(false);
        }
        // audio item triggered 
        public static void ChangePlayingItemVolume(string aAudioFileName, float aVolume, int aSubItemID = -1)
        {
            // Example: aVolume 1.4 becomes 1 and -0.2 becomes 0.
            var lVol = AdjustingVolume(aVolume);

            // -1 means every playing object of this item. Any other value limits the change to
            // objects whose subItem._subItemID matches, such as 2.
            bool lAllSubItems = aSubItemID == -1;

            var lList = AudioController.GetPlayingAudioObjects(aAudioFileName, false);
            for (int i = 0; i < lList.Count; i++)
            {
                if (lAllSubItems || lList[i].subItem._subItemID == aSubItemID)
                {
                    lList[i].volume = lVol;
                }
            }
        }

        //sfx ,ui , etc
        public static void ChangeCategoryVolume(string aName, float aVolume)
        {
            // Category and global volumes are passed through without the 0..1 clamp used for
            // playing items.
            AudioController.SetCategoryVolume(aName, aVolume);
        }
        public static float GetCategoryVolume(string aName)
        {
            return AudioController.GetCategoryVolume(aName);
        }

        //Sets global volume
        public static void ChangeGlobalVolume(float aVolume)
        {
            AudioController.SetGlobalVolume(aVolume);
        }
        public static float GetGlobalVolume()
        {
            return AudioController.GetGlobalVolume();
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Clamps to the closed range 0..1, so 0.5 stays 0.5.
        /// </summary>
        private static float AdjustingVolume(float aVolume)
        {
            if (aVolume < 0)
                return 0;
            if (aVolume > 1)
                return 1;
            return aVolume;
        }

        #endregion Private Methods
    }
}

/*
 * Background screen that plays the boot intro once per app run and opens the main menu when the
 * intro ends. It also starts the exit and planet animations when moving to the game scene, and
 * wraps the intro sound cues as parameterless methods.
 */
using UnityEngine;

using LorvaTor.Game.Screen.MainScreen;
using LorvaTor.ScreenModule;
using LorvaTor.Audio;

namespace LorvaTor.Game.Screen
{
    public class BackgroundScreen : BaseScreen
    {
        [Header("References")]
        [SerializeField]
        private Animator m_Animator;
        [SerializeField]
        private PlanetAnimation PlanetAnimation;

        /// <summary>
        /// Static, so it is shared by every instance; only the first BackgroundScreen to start in
        /// the app run fires the AppBoot trigger.
        /// </summary>
        private static bool m_IsAppBooting = true;

        public void Start()
        {
            if (m_IsAppBooting)
            {
                m_IsAppBooting = false;
                m_Animator.SetTrigger("AppBoot");
            }
        }

        /// <summary>
        /// Called from Animator Event
        /// </summary>
        public void OnIntroComplete()
        {
            ScreenManager screenManager = ScreenManager.Instance;

            // Opens the menu only if neither the main menu nor tutorial selection is already up,
            // so the end of the intro never opens a second menu.
            if (!screenManager.IsScreenShown(EScreen.MainMenuScreen) && !screenManager.IsScreenShown(EScreen.TutorialSelectionScreen))
            {
                screenManager.ShowScreen(EScreen.MainMenuScreen);
            }
        }

        public void StartTransitionToGamescene(System.Action aCallback)
        {
            m_Animator.SetTrigger("Exit");

            // The callback is passed on to the planet animation rather than called here.
            PlanetAnimation.ActivatePlanetAnim(aCallback);
        }

        public override bool OnBackButtonClick()
        {
            // do not allow back button...
            return false;
        }

        public void PlayPlanetPan()
        {
            AudioInterface.PlaySound("SFX_INTRO_PLANET_PAN");
        }

        public void PlaySplashText()
        {
            AudioInterface.PlaySound("SFX_INTRO_SPLASH_TEXT");
        }

        public void PlayIntroPad()
        {
            AudioInterface.PlayMusic("SFX_INTRO_PAD_01");
        }

        public void PlayMenuReveal()
        {
            AudioInterface.PlaySound("SFX_INTRO_SPLASH_PLANET_MENU_REVEAL");
        }

        public void PlayMusic()
        {
            // Stops the planet pan cue if it is still running. Menu music starts only if it is not
            // already playing, so repeat calls do not restart the track.
            if (AudioInterface.IsPlaying("SFX_INTRO_PLANET_PAN"))
            {
                AudioInterface.StopSound("SFX_INTRO_PLANET_PAN");
            }

            if (!AudioInterface.IsPlaying("Music_Menu"))
            {
                AudioInterface.PlayMusic("Music_Menu");
            }
        }

        public void PlayTerraformingText()
        {
            AudioInterface.PlaySound("SFX_INTRO_SPLASH_TERRAFORMING_TEXT");
        }

        public void PlayPlanetWhoosh()
        {
            AudioInterface.PlaySound("SFX_INTRO_SPLASH_PLANET_WHOOSH");
        }
    }
}

/*
 * Module that opens the debug screen once initiation completes. It applies the
 * FPSCounterActiveOnLaunch setting through SetFPSBaseToggle, which forwards it to the screen's FPS
 * counter.
 */
using LorvaTor;
using LorvaTor.ScreenModule;

namespace LorvaTor.SaveModule
{
    public class DebugModule : BaseModule
    {
        /// <summary>
        /// Read only in OnInitiationCompleted, below.
        /// </summary>
        public bool FPSCounterActiveOnLaunch = false;

        public DebugModule() : base() { }

        protected override void Initialize()
        {
            base.Initialize();
        }

        public override string GetModuleDescription()
        {
            return "Debug Screen that allows for custom cheats to be implemented in game. Also allows to see game FPS. ";
        }

        public override void OnInitiationCompleted()
        {
            DebugScreen tDebugScreen = ScreenManager.Instance.ShowScreen(EScreen.DebugScreen, string.Empty) as DebugScreen;

            tDebugScreen.SetFPSBaseToggle(FPSCounterActiveOnLaunch);
        }
    }
}

/*
 * Singleton that selects one tutorial from AvailableTutorialList by index or by ID and hands it to
 * the scene's TutorialBehaviour. A selection sets CurrentTutorialIndex, whose setter assigns the
 * matching asset, or null, to that behaviour. StartTutorial then starts the selected tutorial from
 * step 0 unless one is already in progress.
 */
using System.Collections.Generic;

namespace LorvaTor.TutorialModule
{   
    public class TutorialManager : MonoSingleton<TutorialManager>
    {
        [UnityEngine.HideInInspector] 
        public TutorialList AvailableTutorialList = default;
#region GAME
        /// <summary>
        /// The value -1 means no tutorial is selected.
        /// </summary>
        private int m_CurrentTutorialIndex = -1;

        public int CurrentTutorialIndex
        {
            get { return m_CurrentTutorialIndex; }
            // TutorialBehaviour must be assigned before any selection, because this setter pushes
            // the new tutorial to it. An unchanged index skips the push, so selecting the current
            // tutorial again does not reset it.
            protected set
            {
                if (value == m_CurrentTutorialIndex)
                {
                    return;
                }
                m_CurrentTutorialIndex = value;

                TutorialBehaviour.Data = CurrentTutorial;
            }
        }
        
        [UnityEngine.HideInInspector]
        public Tutorial CurrentTutorial
        {
            get
            {
                if (CurrentTutorialIndex < 0 || AvailableTutorialList == null ||
                    CurrentTutorialIndex >= AvailableTutorialList.Count)
                {
                    return null;
                }
                return AvailableTutorialList[CurrentTutorialIndex];
            }
        }

        public TutorialBehaviour TutorialBehaviour = default;

        public bool IsTutorialActive()
        {
            return CurrentTutorial != null && CurrentTutorial.IsOngoing;
        }

        public bool IsTutorialActive(string aTutorialID)
        {
            return IsTutorialActive() && CurrentTutorial.ID == aTutorialID;
        }

        public virtual void StartTutorial()
        {
            if (IsTutorialActive())
            {
                return;
            }
            
            // If nothing has been selected, the behaviour has no data and only logs a warning.
            TutorialBehaviour.StartTutorial(0);
        }

        public void SelectTutorial(string aTutorialID)
        {
            Tutorial toEnd = AvailableTutorialList.List.Find(
                tuto => tuto.ID == aTutorialID);
            // An unknown ID clears the selection to -1, which ends any running step of the
            // previously selected tutorial.
            if (toEnd == null)
            {
                CurrentTutorialIndex = -1;
                return;
            }
            CurrentTutorialIndex = AvailableTutorialList.IndexOf(toEnd);
        }
        
        public void SelectTutorial(int aTutorialIndex)
        {
            if (aTutorialIndex < 0 || aTutorialIndex >= AvailableTutorialList.Count)
            {
                CurrentTutorialIndex = -1;
                return;
            }
            CurrentTutorialIndex = aTutorialIndex;
        }
#endregion
    }
}

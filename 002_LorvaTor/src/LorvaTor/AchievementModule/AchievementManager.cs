/*
 * Tracks achievement progress for the local player, reports unlocks to the Nordadex service and
 * queues popups for them. Static data comes from the serialized AchievementDataSet, while progress
 * lives in ApplicationManager.Instance.Configuration.AchievementProgression and is saved after
 * each change. End-of-turn checks, tutorial completion and Nordadex sync all lead to
 * ActivateAchievement, which marks the entry done, saves, reports, queues a popup during a game
 * and then credits achievements depending on it. Update drains the popup queue one entry at a
 * time, waiting for AchievementShowcaseEnd between popups. OnInitiationCompleted must run first so
 * every data-set ID has a progression entry.
 */
using System.Collections.Generic;
using System.Linq;
using TorsaNix.RestApi;
using LorvaTor.EltaVio;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;
using UnityEngine;


namespace LorvaTor.AchievementModule
{
    public class AchievementManager : MonoSingleton<AchievementManager>
    {
        #region  Properties
        /// <summary>
        /// Prepended to the two-digit achievement number to form service tags; GetAchievementID
        /// maps such tags back to IDs.
        /// </summary>
        const string ACHIEVEMENT_TAG_SUFFIX = "ACHIEVEMENT_";

        /// <summary>
        /// Most accessors index this list by (int)ID, so its order must match EAchievementList
        /// values.
        /// </summary>
        [SerializeField]
        AchievementDataSet m_AchievementDataSet;

        /// <summary>
        /// IDs waiting for a popup, filled by ActivateAchievement during a game and by
        /// AppendAchievementToQueue; ManageAchievementQueuePopup removes one per popup.
        /// </summary>
        Queue<EAchievementList> m_AccomplishedAchievementsWaiting = new Queue<EAchievementList>();

        /// <summary>
        /// True from showing a popup until AchievementShowcaseEnd is called; no further entry is
        /// dequeued meanwhile.
        /// </summary>
        bool m_IsShowingAchievement;
        #endregion


        #region Monobehaviour

        /// <summary>
        /// Subscribes to static game events while enabled; OnDisable removes the same handlers so a
        /// disabled instance gets no end-turn or tile callbacks.
        /// </summary>
        void OnEnable()
        {
            AttachListeners();
        }

        void OnDisable()
        {
            DetachListeners();
        }

        /// <summary>
        /// Polled every frame so queued popups appear one after another.
        /// </summary>
        public void Update()
        {
            ManageAchievementQueuePopup();
        }
        #endregion


        #region Accessors - Localization
        /// <summary>
        /// Index-based lookup: assumes AchievementDataInfo[(int)id] holds that ID's entry, then
        /// localizes its stored title key.
        /// </summary>
        public string GetAchievementTitle(EAchievementList aAchievementID)
        {
            return LocalizationInterface.GetLocalizedText(m_AchievementDataSet.AchievementDataInfo[(int)aAchievementID].TitleText);
        }
        public string GetAchievementDescription(EAchievementList aAchievementID)
        {
            return LocalizationInterface.GetLocalizedText(m_AchievementDataSet.AchievementDataInfo[(int)aAchievementID].DescText);
        }
        /// <summary>
        /// Returns Icon when the progression entry is activated and IconOff otherwise; the
        /// progression list is also indexed by (int)id, so it must already be filled.
        /// </summary>
        public Sprite GetAchievementIcon(EAchievementList aAchievementID)
        {
            bool isAchievementCompleted = ApplicationManager.Instance.Configuration.AchievementProgression[(int)aAchievementID].AchievementActivated;
            return isAchievementCompleted ? m_AchievementDataSet.AchievementDataInfo[(int)aAchievementID].Icon : m_AchievementDataSet.AchievementDataInfo[(int)aAchievementID].IconOff;
        }

        public int GetNumberOfStepsAchievement(EAchievementList aAchievementID)
        {
            return m_AchievementDataSet.AchievementDataInfo[(int)aAchievementID].ValueToReach;
        }

        /// <summary>
        /// Maps service tags back to IDs during sync; any tag not listed, null included, reaches
        /// the default and yields WinnerWinnerTerraformer.
        /// </summary>
        EAchievementList GetAchievementID(string aNordadexAchievementTag)
        {
            switch (aNordadexAchievementTag)
            {
                case "ACHIEVEMENT_00":
                    return EAchievementList.FirstJourney;

                case "ACHIEVEMENT_01":
                    return EAchievementList.TeamEffort;

                case "ACHIEVEMENT_02":
                    return EAchievementList.Terraformer;

                case "ACHIEVEMENT_03":
                    return EAchievementList.NewHome;

                case "ACHIEVEMENT_04":
                    return EAchievementList.NoLongerRed;

                case "ACHIEVEMENT_05":
                    return EAchievementList.Landlord;

                case "ACHIEVEMENT_06":
                    return EAchievementList.BiggestReward;

                case "ACHIEVEMENT_07":
                    return EAchievementList.MostAchievements;

                case "ACHIEVEMENT_08":
                    return EAchievementList.VarietyExpert;

                case "ACHIEVEMENT_09":
                    return EAchievementList.ProjectManager;

                case "ACHIEVEMENT_10":
                    return EAchievementList.ItsASteal;

                case "ACHIEVEMENT_11":
                    return EAchievementList.ChangingThePlanet;

                case "ACHIEVEMENT_12":
                    return EAchievementList.PropMRover;

                case "ACHIEVEMENT_13":
                    return EAchievementList.Spirit;

                case "ACHIEVEMENT_14":
                    return EAchievementList.Opportunity;

                case "ACHIEVEMENT_15":
                    return EAchievementList.Curiosity;

                case "ACHIEVEMENT_16":
                    return EAchievementList.Beagle2;

                case "ACHIEVEMENT_17":
                    return EAchievementList.Sojourner;

                case "ACHIEVEMENT_18":
                    return EAchievementList.Collector;

                case "ACHIEVEMENT_19":
                    return EAchievementList.WinnerWinnerTerraformer;

                case "ACHIEVEMENT_20":
                    return EAchievementList.TutorialGameStructure;

                case "ACHIEVEMENT_21":
                    return EAchievementList.TutorialStandradProjects;

                case "ACHIEVEMENT_22":
                    return EAchievementList.TutorialCards;

                case "ACHIEVEMENT_23":
                    return EAchievementList.TutorialAdditionalActions;

                case "ACHIEVEMENT_24":
                    return EAchievementList.TutorialScoring;

                default:
                    return EAchievementList.WinnerWinnerTerraformer;
            }
        }
        
        /// <summary>
        /// Counts progression entries that are activated and whose data entry, matched by ID rather
        /// than index, is not hidden; hidden achievements never add to the total.
        /// </summary>
        public int GetNbCompletedAchievements()
        { 
            int nbCompletedAchievements = ApplicationManager.Instance.Configuration.AchievementProgression
               .Count(progression =>
               {
                   AchievementDataInfo achievementData = m_AchievementDataSet.AchievementDataInfo.FirstOrDefault(achievement => achievement.AchievementID == progression.AchievementID);
                   return (!achievementData.IsHidden && progression.AchievementActivated);
               });

            return nbCompletedAchievements;
        }

        /// <summary>
        /// Raw counter; after activation it equals ValueToReach because ActivateAchievement
        /// overwrites it.
        /// </summary>
        public int GetProgressAchievement(EAchievementList aAchievementID)
        {
            return ApplicationManager.Instance.Configuration.AchievementProgression[(int)aAchievementID].AchievementProgressionValue;
        }

        /// <summary>
        /// Matches by ID with Find, so this lookup does not depend on list order, unlike the
        /// index-based accessors.
        /// </summary>
        public bool IsAchievementHidden(EAchievementList aAchievementID)
        {
            AchievementDataInfo achievementInfo = m_AchievementDataSet.AchievementDataInfo.Find(achievement => achievement.AchievementID == aAchievementID);
            return achievementInfo.IsHidden;
        }
        #endregion


        #region Achievements
        /// <summary>
        /// Searches by ID, so an ID with no progression entry yields false instead of throwing.
        /// </summary>
        public bool IsAchievementActivated(EAchievementList aAchievementID)
        {
            AchievementProgression achievementProgression = ApplicationManager.Instance.Configuration.AchievementProgression.Find(progression => progression.AchievementID == aAchievementID);
            return achievementProgression != null && achievementProgression.AchievementActivated;
        }

        public void ActivateAchievement(EAchievementList aAchievementID)
        {
            int intAchievementID = (int)aAchievementID;
            // An enum value of 3 gives the tag "ACHIEVEMENT_03".
            string achievementTag = ACHIEVEMENT_TAG_SUFFIX + intAchievementID.ToString("D2");

            AchievementProgression achievement = ApplicationManager.Instance.Configuration.AchievementProgression[intAchievementID];
            var isAchievementHidden = IsAchievementHidden(aAchievementID);

            // Returning early keeps activation one-time: a done achievement is not saved,
            // reported, queued or propagated again, which also ends dependency chains that lead
            // back to it.
            if (achievement.AchievementActivated)
            {
                return;
            }

            achievement.AchievementActivated = true;
            // Progress jumps to the target, so a direct activation such as a tutorial or sync
            // unlock reads as complete.
            achievement.AchievementProgressionValue = m_AchievementDataSet.AchievementDataInfo[intAchievementID].ValueToReach;

            ApplicationManager.Instance.SaveGameConfiguration();

            // Hidden achievements are never reported here, and nothing is sent while logged out.
            if (!isAchievementHidden && NordadexManager.Instance.IsLoggedIn())
            {
                NordadexManager.Instance.RestApi.AddAchievementInfo(achievementTag);
            }
            // Only queued while a game exists; unlocks made with no game running show no popup.
            if (GameManager.Instance.Game != null)
            {
                m_AccomplishedAchievementsWaiting.Enqueue(aAchievementID);
            }

            // Credits achievements that list this one as a dependency; this can recursively
            // activate them.
            OnAchievementAchieved(aAchievementID);
            
            TM_AmplitudeManager.Instance.LogAchievementUnlocked(aAchievementID);
        }


        /// <summary>
        /// Adds aIncrement to the progress and activates once it reaches ValueToReach. E.g.
        /// progress 3, increment 1, target 4: 4 &gt;= 4 so ActivateAchievement runs and saves; with
        /// target 5 progress becomes 4 and only the configuration is saved. Done achievements are
        /// left untouched.
        /// </summary>
        public void UpdateAchievement(EAchievementList aAchievementID, int aIncrement = 1)
        {
            //check that the achivement is not already done
            if (ApplicationManager.Instance.Configuration.AchievementProgression[(int)aAchievementID].AchievementActivated)
            {
                return;
            }

            //if Achivement not done increase its progress
            ApplicationManager.Instance.Configuration.AchievementProgression[(int)aAchievementID].AchievementProgressionValue += aIncrement;

            //check if the value to reach is reached
            if (ApplicationManager.Instance.Configuration.AchievementProgression[(int)aAchievementID].AchievementProgressionValue >= m_AchievementDataSet.AchievementDataInfo[(int)aAchievementID].ValueToReach)
            {
                ActivateAchievement(aAchievementID);
            }
            // if the value is not reached save game config
            else
            {
                ApplicationManager.Instance.SaveGameConfiguration();
            }
        }

        /// <summary>
        /// Activates locally each award the service lists, then sends a tag for every activated
        /// non-hidden progression entry; the tag number comes from the entry's position i in the
        /// filtered array.
        /// </summary>
        public void SyncNordadexAchievements(List<Award> aAcheivementPlayerData)
        {
            foreach (var awardData in aAcheivementPlayerData)
            {
                // Unknown tags resolve to WinnerWinnerTerraformer through GetAchievementID's
                // default.
                EAchievementList achievementID = GetAchievementID(awardData.Tag);
                ActivateAchievement(achievementID);
            }

            AchievementProgression[] achievementProgressions = ApplicationManager.Instance.Configuration.AchievementProgression.Where(x => !IsAchievementHidden(x.AchievementID)).ToArray();
            for (var i = 0; i < achievementProgressions.Length; i++)
            {
                if (achievementProgressions[i].AchievementActivated)
                {
                    string tag = ACHIEVEMENT_TAG_SUFFIX + i.ToString("D2");
                    NordadexManager.Instance.RestApi.AddAchievementInfo(tag);
                }
            }
        }

        /// <summary>
        /// Clears the busy flag so the next Update may dequeue another popup; until it is called,
        /// queued achievements wait.
        /// </summary>
        public void AchievementShowcaseEnd()
        {
            m_IsShowingAchievement = false;
        }
        #endregion


        #region Private - Helper
        /// <summary>
        /// Shows at most one popup per frame and none while one is showing. A hidden achievement is
        /// dequeued and dropped without a popup, leaving the flag false so the next entry is tried
        /// on the following frame.
        /// </summary>
        void ManageAchievementQueuePopup()
        {
            if (m_IsShowingAchievement ||m_AccomplishedAchievementsWaiting.Count == 0)
            {
                return;
            }

            EAchievementList achievementType = m_AccomplishedAchievementsWaiting.Dequeue();
            if (!IsAchievementHidden(achievementType))
            {
                ScreenManager.Instance.ShowScreen(EScreen.AchievementPopup, string.Empty, achievementType);
                m_IsShowingAchievement = true;
            }
        }
        /// <summary>
        /// Queues a popup without touching progress; TriggerAllAchievements relies on this.
        /// </summary>
        public void AppendAchievementToQueue(EAchievementList aAchievementType)
        {
            m_AccomplishedAchievementsWaiting.Enqueue(aAchievementType);
        }
        #endregion


        #region Events Callbacks
        void AttachListeners()
        {
            TM_Player.EndTurn += OnPlayerEndTurn;
            PlaceTilePlayerAction.OnTilePlaced += OnTilePlaced;
        }

        void DetachListeners()
        {
            TM_Player.EndTurn -= OnPlayerEndTurn;
            PlaceTilePlayerAction.OnTilePlaced -= OnTilePlaced;
        }

        /// <summary>
        /// Only a human-controlled player who is this client's local player earns achievements.
        /// Reads GameManager.Instance.Game, so a game must be running.
        /// </summary>
        bool CanActivateAchievements(TM_Player aPlayer)
        {
            return (aPlayer.Agent is TM_HumanAgent) && GameManager.Instance.Game.GameInfo.GetMyPlayerLocalId() == aPlayer.LocalID;
        }

        /// <summary>
        /// Adds a progression entry for each data-set ID that lacks one. Except yields distinct
        /// IDs, so a repeated call adds nothing new; new entries are appended and the configuration
        /// is saved even when none were added.
        /// </summary>
        public void OnInitiationCompleted()
        {
            IEnumerable<EAchievementList> completedAchievementIDs =
                from progression in ApplicationManager.Instance.Configuration.AchievementProgression
                select progression.AchievementID;

            IEnumerable<EAchievementList> remainingAchievementIDs =
                from achievement in m_AchievementDataSet.AchievementDataInfo
                select achievement.AchievementID;

            remainingAchievementIDs = remainingAchievementIDs.Except(completedAchievementIDs);

            foreach (EAchievementList achievementID in remainingAchievementIDs)
            {
                AchievementProgression newData = new AchievementProgression(achievementID);
                ApplicationManager.Instance.Configuration.AchievementProgression.Add(newData);
            }
            ApplicationManager.Instance.SaveGameConfiguration();
        }

        /// <summary>
        /// Maps a tutorial's position in AvailableTutorialList, 0 to 4, to its tutorial
        /// achievement. A tutorial missing from the list gives IndexOf -1, and that or any position
        /// above 4 returns false with the out value left at FirstJourney.
        /// </summary>
        public bool TryGetAssociatedAchievementID(Tutorial aTutorial, out EAchievementList aAssociatedAchievementID)
        {
            aAssociatedAchievementID = EAchievementList.FirstJourney;
            int tutorialID = TM_TutorialManager.Instance.AvailableTutorialList.IndexOf(aTutorial);
            if (tutorialID == 0)
            {
                aAssociatedAchievementID = EAchievementList.TutorialGameStructure;
                return true;
            }
            if (tutorialID == 1)
            {
                aAssociatedAchievementID = EAchievementList.TutorialStandradProjects;
                return true;
            }
            if (tutorialID == 2)
            {
                aAssociatedAchievementID = EAchievementList.TutorialCards;
                return true;
            }
            if (tutorialID == 3)
            {
                aAssociatedAchievementID = EAchievementList.TutorialAdditionalActions;
                return true;
            }
            if (tutorialID == 4)
            {
                aAssociatedAchievementID = EAchievementList.TutorialScoring;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Acts only when the sender is a TutorialBehaviour whose data is completed; other senders
        /// and unfinished steps are ignored.
        /// </summary>
        public void OnTutorialStepChanged(Object aSender, Object aArgs)
        {
            TutorialBehaviour tutoBehaviour = aSender as TutorialBehaviour;

            if (tutoBehaviour == null || !tutoBehaviour.Data.IsCompleted)
            {
                return;
            }

            EAchievementList achievementID;
            if (TryGetAssociatedAchievementID(tutoBehaviour.Data, out achievementID))
            {
                ActivateAchievement(achievementID);
            }
        }
        
        /// <summary>
        /// For each achievement whose dependency list contains the one just achieved, adds the
        /// number of its dependencies currently activated to its progress. E.g. dependencies A and
        /// B, target 3: A done adds 1 (progress 1), then B done adds 2 (progress 3), which
        /// activates it.
        /// </summary>
        public void OnAchievementAchieved(EAchievementList aAchievedID)
        {
            IEnumerable<AchievementDataInfo> dependentAchievements = m_AchievementDataSet.AchievementDataInfo.Where(achievement => achievement.AchievementDependencyList.Any(dependencyID => dependencyID == aAchievedID));

            foreach (AchievementDataInfo achievementData in dependentAchievements)
            {
                int completedDependencies = achievementData.AchievementDependencyList.Count(dependencyID =>
                {
                    AchievementProgression progression = ApplicationManager.Instance.Configuration.AchievementProgression.FirstOrDefault(progress => progress.AchievementID == dependencyID);
                    return progression == null ? false : progression.AchievementActivated;
                });

                UpdateAchievement(achievementData.AchievementID, completedDependencies);
            }
        }

        /// <summary>
        /// Checks end-of-turn thresholds for the local human player, never during a tutorial. Every
        /// check runs each turn; already done achievements return early inside ActivateAchievement.
        /// </summary>
        public void OnPlayerEndTurn(object aSender, EndTurnArgs aArgs)
        {
            if (TM_TutorialManager.Instance.IsTutorialActive()
                || !CanActivateAchievements(aArgs.Player))
            {
                return;
            }

            TM_GameData gameData = GameManager.Instance.Game.GameData;
            TM_GameBoardData boardData = gameData.BoardData;
            TM_PlayerBoardData playerBoardData = gameData.GetPlayerBoardData(aArgs.Player.LocalID);
            
            // All city tile types count together; five or more earns NewHome.
            if (boardData.GetPlacedTiles(GridTileTypeHelper.CityTileTypes, aArgs.Player.LocalID).Count >= 5)
            {
                ActivateAchievement(EAchievementList.NewHome);
            }

            if (boardData.GetPlacedTiles(EGridTileType.Greenery, aArgs.Player.LocalID).Count >= 12)
            {
                ActivateAchievement(EAchievementList.NoLongerRed);
            }

            if (gameData.MilestonesData.HasPlayerBoughtAllAchievements(aArgs.Player.LocalID))
            {
                ActivateAchievement(EAchievementList.MostAchievements);
            }

            if (playerBoardData.TerraformingRating >= 40)
            {
                ActivateAchievement(EAchievementList.ChangingThePlanet);
            }

            // Production thresholds: a production of 10 or more for a resource earns the
            // achievement tied to it.
            if (playerBoardData.ResourceBank[EResourceType.MegaCredit].ProductionQuantity >= 10)
            {
                ActivateAchievement(EAchievementList.PropMRover);
            }

            if (playerBoardData.ResourceBank[EResourceType.Steel].ProductionQuantity >= 10)
            {
                ActivateAchievement(EAchievementList.Spirit);
            }

            if (playerBoardData.ResourceBank[EResourceType.Titanium].ProductionQuantity >= 10)
            {
                ActivateAchievement(EAchievementList.Opportunity);
            }

            if (playerBoardData.ResourceBank[EResourceType.Plant].ProductionQuantity >= 10)
            {
                ActivateAchievement(EAchievementList.Curiosity);
            }

            if (playerBoardData.ResourceBank[EResourceType.Energy].ProductionQuantity >= 10)
            {
                ActivateAchievement(EAchievementList.Beagle2);
            }

            if (playerBoardData.ResourceBank[EResourceType.Heat].ProductionQuantity >= 10)
            {
                ActivateAchievement(EAchievementList.Sojourner);
            }

            if (playerBoardData.UsedCards.Count >= 30)
            {
                ActivateAchievement(EAchievementList.ProjectManager);
            }

            // Collector needs one card holding at least 10 resources (Item2 of the stored value);
            // the loop stops at the first such card.
            foreach (var resourceOnCard in playerBoardData.ResourcesOnCards)
            {
                if (resourceOnCard.Value.Item2 >= 10)
                {
                    ActivateAchievement(EAchievementList.Collector);
                    break;
                }
            }

            if (playerBoardData.UsedStandardProjects.Count >= 6)
            {
                ActivateAchievement(EAchievementList.VarietyExpert);
            }

            // Landlord reads the tile types stored in the configuration's user data by
            // OnTilePlaced, not this game's board; 13 distinct types are required.
            if (ApplicationManager.Instance.Configuration.UserData.UsedTileTypes.Count >= 13)
            {
                ActivateAchievement(EAchievementList.Landlord);
            }
        }

        /// <summary>
        /// Records each distinct tile type placed by the local human player; the Contains check
        /// keeps each type once. The list is not saved here.
        /// </summary>
        public void OnTilePlaced(int aPlayerID, EGridTileType aTileType)
        {
            TM_Player player = GameManager.Instance.Game.GameInfo.GetPlayerWithLocalId(aPlayerID);
            if (!CanActivateAchievements(player))
            {
                return;
            }

            List<EGridTileType> usedTileTypes = ApplicationManager.Instance.Configuration.UserData.UsedTileTypes;
            if (!usedTileTypes.Contains(aTileType))
            {
                usedTileTypes.Add(aTileType);
            }
        }
        
        /// <summary>
        /// Debug helper that queues a popup for every data-set ID without activating any or
        /// changing progress; hidden ones are dropped when dequeued.
        /// </summary>
        [Debug(EDebugCategory.Achievements, "Trigger all achievements")]
        public static void TriggerAllAchievements()
        {
            IEnumerable<EAchievementList> achievementIDs =
                from AchievementDataInfo data in MonoSingleton<AchievementManager>.Instance.m_AchievementDataSet.AchievementDataInfo
                select data.AchievementID;

            foreach (EAchievementList achievementID in achievementIDs)
            {
                MonoSingleton<AchievementManager>.Instance.AppendAchievementToQueue(achievementID);
            }
        }
        #endregion
    }
}

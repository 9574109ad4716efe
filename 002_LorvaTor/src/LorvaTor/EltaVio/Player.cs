/*
 * Represents one seat: an optional server player, the agent that plays it, presence, name, avatar
 * and turn clock. Presence and avatar changes raise events for listeners. The name and avatar fall
 * back to local values when no server data is set. The clock counts down on each call and can be
 * formatted as readable remaining time.
 */
using System;
using System.Collections.Generic;
using com.zenmerix.@async;
using UnityEngine;


namespace LorvaTor.EltaVio
{
    public class Player
    {
        #region attributes

        private BaseAgent m_Agent;

        private com.zenmerix.Player	m_DowPlayer;

        private EPlayerPresence m_Presence;

        private string m_Name;

        private Sprite m_Avatar;

        #endregion

        #region events

        public event Action OnPresenceChanged;
        public event Action OnAvatarChanged;

        #endregion

        #region properties

        public BaseAgent Agent
        {
            get { return m_Agent; }
            set
            {
                m_Agent = value;
                // Giving a player an AI agent makes it InGame, raising OnPresenceChanged if that
                // changes presence; other agents leave presence alone.
                if (m_Agent is AiAgent)
                    Presence = EPlayerPresence.InGame;
            }
        }

        public com.zenmerix.Player DowPlayer
        {
            get { return m_DowPlayer; }
            set
            {
                m_DowPlayer = value;

                // Attaching a server player starts an avatar fetch; setting it to null fetches
                // nothing and keeps the current avatar.
                if (m_DowPlayer != null)
                {
                    MonoSingleton<NordadexManager>.Instance.FetchPlayerAvatar(m_DowPlayer);
                }
            }
        }

        public EPlayerPresence Presence
        {
            get { return m_Presence; }
            set
            {
                // Setting the same value again raises no event.
                if (m_Presence == value)
                    return;

                m_Presence = value;
                if (OnPresenceChanged != null)
                    OnPresenceChanged();
            }
        }

        public Sprite Avatar
        {
            get
            {
                // Falls back to the shared default avatar while none is set. The setter raises its
                // event on every assignment, even an unchanged value.
                if (m_Avatar == null)
                    return MonoSingleton<NordadexManager>.Instance.DefaultAvatar;
                else
                    return m_Avatar;
            }
            set
            {
                m_Avatar = value;
                if (OnAvatarChanged != null)
                    OnAvatarChanged();
            }
        }

        public string Name
        {
            get
            {
                // A server player's name wins over the local one, which only shows while no server
                // player is attached.
                if (DowPlayer != null)
                    return DowPlayer.name;
                else
                    return m_Name;
            }
            private set
            {
                m_Name = value;
            }
        }

        public void ChangeName(string aName)
        {
            Name = aName;
        }

        public GameClock Clock { get; set; }
        #endregion

        public void UpdateClock()
        {
            if ( Clock == null )
                return;

            // Uses unscaled time, so a paused time scale does not stop the clock. Seconds become
            // milliseconds rounded to the nearest, e.g. 0.0166 s gives 17 ms.
            long deltaMs = Convert.ToInt64( Time.unscaledDeltaTime * 1000 );

            Clock.remaining -= deltaMs;

            // Clamped so that the remaining time never goes below zero.
            if ( Clock.remaining < 0 )
                Clock.remaining = 0;
        }

        public bool IsMe()
        {
            // Offline, every player counts as me; online, only the one whose server player matches
            // the connected one.
            if ( !MonoSingleton<NordadexManager>.Instance.ServerConnection.GameInfo.IsOnline )
                return true;

            if ( DowPlayer == null )
                return false;

            return MonoSingleton<NordadexManager>.Instance.ServerConnection.Persistence.ConnectedPlayer.w_w_w_id == DowPlayer.w_w_w_id;
        }

        /// <summary>
        /// Transform a game clock into a string readable by the player with its remaining time
        /// </summary>
        /// <param name="aClockStringType">Select between different granularity of time</param>
        /// <returns></returns>
        public string GetClockString( EClockStringType aClockStringType = EClockStringType.HourMinSec )
        {
            if ( Clock == null )
                return string.Empty;

            TimeSpan remainingTime = TimeSpan.FromMilliseconds( Clock.remaining );

            string str = string.Empty;
            switch ( aClockStringType )
            {
                // Skips leading zero units, then writes the two most significant units zero-padded
                // with no spaces. For example, 10 days and 3 hours give 01W03D, and 2 min 5 s give
                // 02M05S.
                case EClockStringType.WeekDayHourSecTwoHighest:
                {
                    // first : 2D +10H
                    // last : 46min44sec
                    // note : add the 0

                    // Store it in array
                    var lTimeArray = new List< int >();
                    lTimeArray.Add( remainingTime.Days / 7 );
                    lTimeArray.Add( remainingTime.Days % 7 );
                    lTimeArray.Add( remainingTime.Hours );
                    lTimeArray.Add( remainingTime.Minutes );
                    lTimeArray.Add( remainingTime.Seconds );

                    var lTimeNameArray = new List< string >();
                    lTimeNameArray.Add( "W" );
                    lTimeNameArray.Add( "D" );
                    lTimeNameArray.Add( "H" );
                    lTimeNameArray.Add( "M" );
                    lTimeNameArray.Add( "S" );

                    // Build string
                    int nbNumberBuilded = 0;
                    for ( int i = 0; i < lTimeArray.Count; ++i )
                    {
                        // Zeros are skipped only before the first written unit and never for
                        // seconds, so zero time gives 00S and exactly one week gives 01W00D.
                        if ( lTimeArray[i] <= 0 && nbNumberBuilded == 0 && i < lTimeArray.Count - 1 )
                            continue;

                        ++nbNumberBuilded;
                        str += lTimeArray[i].ToString( "00" ) + lTimeNameArray[i];

                        if ( nbNumberBuilded >= 2 )
                            break;
                    }

                    break;
                }
                // Writes only the single most significant nonzero unit, unpadded, e.g. 5 days 1
                // hour give 5D, 3 min 9 s give 3M, and zero gives 0S.
                case EClockStringType.DayHourMinSecHighest:
                {
                    // first : 2D
                    // last : 46min44sec

                    // Store it in array
                    var lTimeArray = new List< int >();
                    lTimeArray.Add( remainingTime.Days );
                    lTimeArray.Add( remainingTime.Hours );
                    lTimeArray.Add( remainingTime.Minutes );
                    lTimeArray.Add( remainingTime.Seconds );

                    var lTimeNameArray = new List< string >();
                    lTimeNameArray.Add( "D" );
                    lTimeNameArray.Add( "H" );
                    lTimeNameArray.Add( "M" );
                    lTimeNameArray.Add( "S" );

                    // Build string
                    int nbNumberBuilded = 0;
                    for ( int i = 0; i < lTimeArray.Count; ++i )
                    {
                        if ( lTimeArray[i] <= 0 && nbNumberBuilded == 0 && i < lTimeArray.Count - 1 )
                            continue;

                        ++nbNumberBuilded;
                        str += lTimeArray[i] + lTimeNameArray[i];

                        if ( nbNumberBuilded >= 1 )
                            break;
                    }

                    break;
                }
                // Drops whole days, since TimeSpan.Hours is the hour within the day. It then
                // writes every unit from the first nonzero one, each zero-padded with a trailing
                // space. For example, 1 day 2 h 5 s gives 02H 00M 05S, and 45 s gives 45S.
                case EClockStringType.HourMinSec:
                {
                    // note : add the 0

                    // Store it in array
                    var lTimeArray = new List< int >();
                    lTimeArray.Add( remainingTime.Hours );
                    lTimeArray.Add( remainingTime.Minutes );
                    lTimeArray.Add( remainingTime.Seconds );

                    var lTimeNameArray = new List< string >();
                    lTimeNameArray.Add( "H" );
                    lTimeNameArray.Add( "M" );
                    lTimeNameArray.Add( "S" );

                    // Build string
                    int nbNumberBuilded = 0;
                    for ( int i = 0; i < lTimeArray.Count; ++i )
                    {
                        if ( lTimeArray[i] <= 0 && nbNumberBuilded == 0 && i < lTimeArray.Count - 1 )
                            continue;

                        ++nbNumberBuilded;
                        str += lTimeArray[i].ToString( "00" ) + lTimeNameArray[i] + " ";
                    }

                    break;
                }
            }

            // A format type with no case here returns an empty string.
            return str;
        }

        #region methods

        public Player( com.zenmerix.Player	aPlayer, EPlayerPresence aPlayerPresence, string aName = "" )
        {
            Name = aName;
            DowPlayer = aPlayer;
            Presence = aPlayerPresence;
        }

        #endregion
    }
}

/*
 * Holds the state tracked for one touch: the raw Touch, flags for hold, drag and UI contact,
 * timing counters and positions.
 */
using System.Collections.Generic;

using UnityEngine;

namespace LorvaTor.InputModule
{
    public class InputData
    {
        public Touch Touch;
        public int TouchID;
        public bool HasBeenHeld;
        public bool HasBeenDragged;
        public bool HasStartedOverUI;
        public bool IsOverUI;
        public float TouchDuration;
        public float TouchDragDuration;
        public float TouchHoldDuration;
        public Vector2 StartPosition;
        public Vector2 CurrentPosition;
        public Vector2 DeltaPosition;

        public List<GameObject> TouchedGameObjects = new List<GameObject>();

        public void Reset()
        {
            // Reset clears the Touch, the flags, the durations and the start and current
            // positions, but leaves TouchID, DeltaPosition and the TouchedGameObjects list
            // unchanged.
            Touch = new Touch();
            HasBeenDragged = false;
            HasBeenHeld = false;
            TouchDragDuration = 0f;
            TouchHoldDuration = 0f;
            TouchDuration = 0f;
            StartPosition = new Vector2();
            CurrentPosition = new Vector2();
            HasStartedOverUI = false;
            IsOverUI = false;
        }

        public Vector2 DistanceFromStart()
        {
            // Points from start to current: start (100, 200) and current (130, 160) give (30,
            // -40), a distance of 50.
            return CurrentPosition - StartPosition;
        }
    }
}

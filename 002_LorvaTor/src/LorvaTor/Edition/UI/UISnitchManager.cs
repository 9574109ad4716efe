/*
 * Keeps a UISnitch on every Canvas in the scene and gathers the top hit of each canvas into
 * lastHitResultItems on each release. A single instance is kept in the static Instance. Snitches
 * are rebuilt as a whole whenever the component is enabled. A polling coroutine started in Awake
 * also rebuilds them whenever some canvas is found without one. Disabling the component destroys
 * them all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace LorvaTor.Edition.UI
{
    public class UISnitchManager : MonoBehaviour
    {
        public static UISnitchManager Instance { get; private set; }
        private UISnitch leadSnitch = null;
        public List<UISnitch> snitches = new List<UISnitch>();
        public List<GameObject> lastHitResultItems = new List<GameObject>();

        private Canvas[] canvases = null;

        private IEnumerator m_scrollVelocityCheck = null;

        private void Awake()
        {
            // A second instance destroys its whole GameObject, not only this component.
            if (Instance != null)
            {
                Debug.LogError("Already instanciated " + GetType());
                Destroy(gameObject);
                return;
            }
            Instance = this;
            // Polls every half second for as long as the object runs the coroutine.
            m_scrollVelocityCheck = CheckCanvases(0.5f);
            StartCoroutine(m_scrollVelocityCheck);

        }

        private IEnumerator CheckCanvases(float interval)
        {
            while (true)
            {
                yield return new WaitForSeconds(interval);

                // Disabling a MonoBehaviour does not stop its coroutines, so this check skips the
                // rebuild while the manager is disabled.
                if (enabled)
                {
                    bool hasNewCanvas = false;
                    Canvas[] allCanvas = FindObjectsOfType<Canvas>();
                    foreach (var canvas in allCanvas)
                    {
                        // A single canvas without a snitch is enough to trigger a full rebuild of
                        // every snitch, not just the missing one.
                        if (canvas.GetComponent<UISnitch>() == null)
                        {
                            hasNewCanvas = true;
                        }
                    }

                    if (hasNewCanvas)
                    {
                        EnableSnitches();
                    }
                }
            }
        }


        void OnEnable()
        {
            EnableSnitches();
        }

        void OnDisable()
        {
            DisableSnitches();
        }

        private void EnableSnitches()
        {
            // All tracked snitches are removed first, then every canvas found at this moment gets
            // a new one.
            DisableSnitches();
            canvases = FindObjectsOfType<Canvas>();
            foreach (var canvas in canvases)
            {
                AddSnitch(canvas);
            }
        }

        void AddSnitch(Canvas canvas)
        {
            UISnitch snitch = canvas.gameObject.AddComponent<UISnitch>();
            snitch.OnRaycast.AddListener(OnSnitchRaycast);
            snitches.Add(snitch);
        }

        void OnSnitchRaycast(UISnitch snitch)
        {
            // The lead is the first snitch to report, or a new one when the current lead's object
            // is no longer active in the hierarchy.
            if (leadSnitch == null || !leadSnitch.gameObject.activeInHierarchy)
            {
                leadSnitch = snitch;
            }
            else if (leadSnitch == snitch)
            {
                // A new report from the lead starts a fresh collection, so the list holds the top
                // hit of the lead and of each other canvas that reports after it.
                lastHitResultItems.Clear();
            }

            if (snitch.results.Count > 0)
            {
                // Adds the first raycast result of the reporting canvas; canvases with no hit add
                // nothing.
                lastHitResultItems.Add(snitch.results[0].gameObject);
            }
        }

        void DisableSnitches()
        {
            foreach (var snitch in snitches)
            {
                // Entries whose component was destroyed compare equal to null under Unity's object
                // equality and are skipped.
                if (snitch == null)
                {
                    continue;
                }
                snitch.OnHit.RemoveAllListeners();
                Destroy(snitch);
            }

            snitches.Clear();
            leadSnitch = null;
            // The lead and the collected hits are reset so the next raycast picks a new lead.
            lastHitResultItems.Clear();
        }

    }
}

/*
 * Logs and reports which UI graphics of one canvas lie under a click or touch at the moment it is
 * released. On each release it raycasts through the canvas's GraphicRaycaster into the public
 * results list. It raises OnRaycast every time and OnHit only when something was hit, passing
 * itself so listeners can read results. It must sit on the same GameObject as a Canvas and needs a
 * GraphicRaycaster there to run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace LorvaTor.Edition.UI
{
    public class UISnitch : MonoBehaviour
    {
        /// <summary> To know what have been hit only from the top item in your canvas. Make eat the same way as it were real objects. (IMPLEMENTED)</summary>
        public bool firstHitOnly;

        /// <summary>
        /// NonSerialized keeps these event objects out of Unity serialization, so they are always
        /// the instances created here and listeners can only be added from code.
        /// </summary>
        [System.NonSerialized]
        public UISnitchEvent OnHit = new UISnitchEvent();

        [System.NonSerialized]
        public UISnitchEvent OnRaycast = new UISnitchEvent();

        private Canvas m_Canvas;
        [System.NonSerialized]
        public List<RaycastResult> results = new List<RaycastResult>();

        private GraphicRaycaster m_Raycaster;
        private Vector2 m_pointerPosition = Vector2.zero;
        private PointerEventData m_PointerEventData;
        private EventSystem m_EventSystem;
        private string m_LogResult;


        void Start()
        {
            m_Canvas = GetComponent<Canvas>();
            if (m_Canvas == null)
            {
                Debug.LogError("This component should added next to a Canvas component");
                // Without a Canvas on the same object, the component removes itself.
                Destroy(this);
                return;
            }

            m_Raycaster = GetComponent<GraphicRaycaster>();
            if (m_Raycaster == null)
            {
                // With no GraphicRaycaster the component disables itself, which stops Update from
                // running.
                enabled = false;
                return;
            }
            m_EventSystem = GetComponent<EventSystem>();
        }


        void Update()
        {
            // A mouse release takes priority. Touches are checked only when the left button was
            // not released this frame, and the first touch in the Ended phase is used.
            bool hitFramed = Input.GetMouseButtonUp(0);
            if (hitFramed)
            {
                m_pointerPosition = Input.mousePosition;
            }

            if (!hitFramed && Input.touchCount > 0)
            {
                for (int i = 0; i < Input.touchCount; ++i)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Ended)
                    {
                        hitFramed = true;
                        m_pointerPosition = Input.GetTouch(i).position;
                        break;
                    }
                }
            }

            if (hitFramed)
            {
                m_LogResult = "Canvas " + gameObject.name + " hits: ";

                m_PointerEventData = new PointerEventData(m_EventSystem);

                m_PointerEventData.position = m_pointerPosition;
                bool hasHit = false;
                results.Clear();
                // Only this canvas's graphics are tested.
                m_Raycaster.Raycast(m_PointerEventData, results);
                foreach (RaycastResult result in results)
                {

                    m_LogResult += result.gameObject.name;
                    hasHit = true;
                    // firstHitOnly only shortens the logged text to the first entry; results still
                    // holds every hit, and names are appended with no separator.
                    if (firstHitOnly)
                    {
                        break;
                    }
                }
                // Raised on every release even with no hits, so listeners can see an empty results
                // list.
                OnRaycast.Invoke(this);

                if (hasHit)
                {
                    Debug.LogWarning(m_LogResult);
                    OnHit.Invoke(this);
                }
            }
        }

        public class UISnitchEvent : UnityEvent<UISnitch> { }
    }



}

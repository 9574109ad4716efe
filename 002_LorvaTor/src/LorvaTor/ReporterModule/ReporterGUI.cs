/*
 * Forwards Unity's OnGUI calls to the Reporter component that Awake finds on the same GameObject.
 */
using UnityEngine;

namespace LorvaTor.ReporterModule
{
    public class ReporterGUI : MonoBehaviour
    {
        private Reporter reporter;
        void Awake()
        {
            reporter = gameObject.GetComponent<Reporter>();
        }
        void OnGUI()
        {
            reporter.OnGUIDraw();
        }
    }    
}

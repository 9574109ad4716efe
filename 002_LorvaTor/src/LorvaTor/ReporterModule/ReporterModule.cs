/*
 * A module that, when initialized, loads the ReporterPrefab resource, instantiates it under the
 * module's parent object at unit scale, and initializes its Reporter component.
 */
using UnityEngine;

namespace LorvaTor.ReporterModule
{
    public class ReporterModule : BaseModule
    {
        private Reporter m_Reporter;

        public int NumberOfCirclesToOpenReporter = 2;

        protected override void Initialize()
        {
            // Resets the stored Reporter_show preference to 0 before the reporter is created and
            // initialized.
            PlayerPrefs.SetInt("Reporter_show", 0);
            m_Reporter = (Instantiate(Resources.Load("ReporterPrefab") as GameObject)).GetComponent<Reporter>();
            m_Reporter.transform.SetParent(_ParentObject.transform);
            m_Reporter.transform.localScale = Vector3.one;
            m_Reporter.Initialize();
        }
        public override string GetModuleDescription()
        {
            return "Creates a console to view logs on mobile devices. Simply draw N circle(s) with your finger to open the console. ";
        }
    }
}

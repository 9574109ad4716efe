/*
 * Shows the picture for one standard project in the action log by instantiating the matching
 * prefab under ElementContainer; each call adds another instance.
 */
using UnityEngine;

public class StandardProjectUILogElements : MonoBehaviour
{
    [HeaderAttribute("References")]
    [SerializeField] private Transform ElementContainer;

    [HeaderAttribute("Standard Projects UI Prefabs")]
    [SerializeField] private GameObject SellPatentPrefab;
    [SerializeField] private GameObject PowerPlantPrefab;
    [SerializeField] private GameObject AsteroidPrefab;
    [SerializeField] private GameObject AquiferUIPrefab;
    [SerializeField] private GameObject GreeneryUIPrefab;
    [SerializeField] private GameObject CityUIPrefab;

    /// <summary>
    /// Called by the log entry for standard-project actions, with the project type taken from its
    /// GameActionEvent.
    /// </summary>
    public void ShowStandardProjectUIElement(EStandardProject aStandardProject)
    {
       GameObject aStandardProjectUIElement = null;

        // Each of the six handled project types maps to its own prefab field.
        switch (aStandardProject)
        {
            case EStandardProject.SellPatents:
                aStandardProjectUIElement = SellPatentPrefab;
                break;
            case EStandardProject.PowerPlant:
                aStandardProjectUIElement = PowerPlantPrefab;
                break;
            case EStandardProject.Asteroid:
                aStandardProjectUIElement = AsteroidPrefab;
                break;
            case EStandardProject.Aquifer:
                aStandardProjectUIElement = AquiferUIPrefab;
                break;
            case EStandardProject.Greenery:
                aStandardProjectUIElement = GreeneryUIPrefab;
                break;
            case EStandardProject.City:
                aStandardProjectUIElement = CityUIPrefab;
                break;
        }

        GameObject standardProjectElement = Instantiate(aStandardProjectUIElement, ElementContainer);
        // Forces unit local scale regardless of the prefab's stored scale, as PlayerLoggerElement
        // does for its log entries.
        standardProjectElement.transform.localScale = Vector3.one;
    }

 
}

/*
 * Registers a module whose Initialize creates an instance of the assigned manager prefab and
 * parents it under the module's parent object, and whose description is a fixed string.
 */
using LorvaTor;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using LorvaTor.EltaVio;

/// <summary>
/// Hooks the Nordadex manager prefab into the module system.
/// </summary>
public class EltaVio : BaseModule
{
    public GameObject NordadexManagerPrefab;

    protected override void Initialize()
    {
        GameObject cObjectToInstantiate = Instantiate(NordadexManagerPrefab);
        cObjectToInstantiate.transform.SetParent(_ParentObject.transform);
    }

    public override string GetModuleDescription()
    {
        return "Manages all Nordadex stuff. ServerScalable and RestApi";
    }
}

/*
 * Tints a marker object by setting the colour of its renderer's first material.
 */
using UnityEngine;

public class PlayerMarker : MonoBehaviour
{
    private Material m_Material;


    public void Awake()
    {
        // Renderer.materials returns instances for this renderer, so recolouring leaves other
        // objects that share the material unchanged.
        m_Material = GetComponent<Renderer>().materials[0];
    }

    public void SetColor(Color aColorToSet)
    {
        m_Material.color = aColorToSet;
    }

}

using UnityEngine;

/// <summary>
/// Holds the colour of the particle systems under this object (the HUD's hologram beam takes the
/// current player's colour).
/// </summary>
public class ParticleSystemColorPicker : MonoBehaviour
{
	/// <summary>The particles' colour.</summary>
	public Color particleColor;
}

using UnityEngine;

/// <summary>
/// Draws through the base class material with no parameters, so its shader alone decides the tint.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu ("Image Effects/Color Adjustments/Sepia Tone")]
public class SepiaToneEffect : ImageEffectBase
{
	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		Graphics.Blit (source, destination, material);	// just modifies the image using the material
	}
}

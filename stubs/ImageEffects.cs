// Stand-in for the engine's standard image-effect assets: ImageEffectBase and ImageEffects.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	private Material effectMaterial;

	protected Material material {
		get {
			if (effectMaterial == null)
				effectMaterial = new Material(shader);
			return effectMaterial;
		}
	}
}

public class ImageEffects
{
	/// <summary>
	/// Hands angle, center and radius to the material and draws source to destination through it.
	/// </summary>
	public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
	{
		material.SetFloat("_Angle", angle);
		material.SetVector("_Center", center);
		material.SetVector("_Radius", radius);
		Graphics.Blit(source, destination, material);
	}
}

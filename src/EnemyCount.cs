/*
 * Draws one red line in pixel space, from (0, 0) to (10, 10), after the camera it sits on renders.
 * It uses a material built once from inline shader source and cached in a static field.
 */
using UnityEngine;

public class EnemyCount : MonoBehaviour {

	public static Material lineMaterial = null;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	
	}

	void OnPostRender()
	{
		CreateMaterial();

		GL.PushMatrix();
		lineMaterial.SetPass(0);
		// Pixel matrix puts (0, 0) at the bottom-left corner of the screen.
		GL.LoadPixelMatrix();
		GL.Begin(GL.LINES);

		GL.Color(new Color(1f, 0f, 0f, 1f) );
		GL.Vertex(new Vector3(0, 0, 0));
		GL.Vertex(new Vector3(10f, 10f, 0));

		GL.End();
		GL.PopMatrix();
	}

	public static void CreateMaterial()
	{
		// The static cache means every instance shares one material, created on first render.
		if (lineMaterial != null)
		{
			return;
		}

		lineMaterial = new Material("Shader \"Lines/Colored Blended\" {SubShader { Pass {     Blend SrcAlpha OneMinusSrcAlpha     ZWrite Off Cull Off Fog { Mode Off }     BindChannels {      Bind \"vertex\", vertex Bind \"color\", color }} } }");

		// HideAndDontSave keeps the material and shader out of the hierarchy and out of saved
		// scenes, and scene loads do not unload them.
		lineMaterial.hideFlags = HideFlags.HideAndDontSave;
		lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
	}
}

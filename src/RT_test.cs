/*
 * Draws a brush over a sprite copied into a render texture, re-copying the sprite each frame so
 * earlier brush strokes are overwritten.
 */
using UnityEngine;

public class RT_test : MonoBehaviour
{
	public Material mat;
	public Sprite sprTes;
	public RenderTexture rt;
	public Texture2D brush;

	private int cnt;

	void Start()
    {
		print("no jo podme skusat");
		Graphics.Blit(sprTes.texture, rt);
	}

	void Update()
    {
		RenderTexture.active = rt;
        GL.PushMatrix();
        // Maps 0..450 across the target with y growing downward, so the brush rect counts from the
        // top-left.
        GL.LoadPixelMatrix(0, 450, 450, 0);

        Graphics.Blit(sprTes.texture, rt);
        Graphics.DrawTexture(new Rect(60, 60, 30, 30), brush, mat, 0);

        GL.PopMatrix();
        RenderTexture.active = null;
	}
}

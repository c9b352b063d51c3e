/*
 * While the left mouse button is held, casts a ray from the camera through the cursor and writes a
 * 10x10 red block into the hit object's main texture; those writes are uploaded to the GPU only on
 * release.
 */
using System;
using UnityEngine;

[Serializable]
public class DrawByTexSetPixel : MonoBehaviour
{
	public Texture2D texture;
	
	public Camera cam;
	
	public void Start()
	{
	}

	public void Update()
	{
		Renderer renderer = null;
		Texture2D rendererMainTexture = null;
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Input.GetKey("mouse 0") && Physics.Raycast(ray, out hit))
		{
			int texMaxX = 1024;
			int texMaxY = 1024;
			int groundSizeX = 1024;
			int groundSizeY = 1024;
			// Shifts the hit point by half the ground size, then scales it to texels; a hit at x =
			// 0 gives (0 + 512) * 1024 / 1024 = 512.
			int tx = (int)((hit.point.x + groundSizeX / 2) * texMaxX / groundSizeX);
			int ty = (int)((hit.point.y + groundSizeY / 2) * texMaxY / groundSizeY);
			print(tx + ", " + ty);
			renderer = hit.collider.renderer;
			rendererMainTexture = (Texture2D)renderer.material.mainTexture;
			for (int i = 0; i < 10; i++)
			{
				for (int j = 0; j < 10; j++)
					rendererMainTexture.SetPixel(rendererMainTexture.width - tx + i, ty + j, Color.red);
			}
		}
		if (Input.GetKeyUp("mouse 0") && Physics.Raycast(ray, out hit))
		{
			renderer = hit.collider.renderer;
			rendererMainTexture = (Texture2D)renderer.material.mainTexture;
			// Uploads the pixels changed by SetPixel.
			rendererMainTexture.Apply();
		}
	}
}

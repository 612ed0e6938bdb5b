/*
 * PhotoShot enables the camera; after its next render the camera disables itself, copies its
 * target texture into a new Texture2D and passes that to the stored callback.
 */
using UnityEngine;

public class IdPhotoCamera : MonoBehaviour
{
	public delegate void onComplete(Texture2D photo);

	onComplete collback = null;

	public void PhotoShot(onComplete inCollback)
	{
		collback = inCollback;

		gameObject.SetActive(true);
	}

	void OnPostRender()
	{
		gameObject.SetActive(false);
		if (collback != null) {
			RenderTexture rt = camera.targetTexture;
			Texture2D photo = new Texture2D( rt.width , rt.height );
			RenderTexture.active = rt;
			photo.ReadPixels( new Rect(0,0,rt.width,rt.height), 0, 0);
			photo.Apply();
			collback(photo);
		}
	}
}

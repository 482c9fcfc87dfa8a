/*
 * Creates, only while the static camera field is null, a "Shadow" object holding an orthographic
 * camera and a plane without collision. The camera draws only the main-role layer into a 512x512
 * temporary texture on a transparent background; camera and plane each get a Follow component
 * pointed at the hero's transform.
 */
using Zero.Game.Consts;
using Core.Utils;
using UnityEngine;

namespace Game.Manager
{
	public class ShadowManager : MonoBehaviour
	{
		/// <summary>
		/// Static, so the first instance to start builds the rig and later ones skip Init's body.
		/// </summary>
		private static GameObject cameraShadow;
		/// <summary>
		/// Set only by the instance that builds the rig; Init leaves it unchanged on others.
		/// </summary>
		public RenderTexture cameraTexture;
		// Use this for initialization
		void Start()
		{
			Init(this.gameObject);
		}

		private void Init(GameObject hero)
		{
			if (cameraShadow == null)
			{
				GameObject shadow = new GameObject("Shadow");
				cameraShadow = new GameObject("ShadowCamera");
				cameraShadow.transform.parent = shadow.transform;
				Camera cameraShadowposition = cameraShadow.AddComponent<Camera>();
				// Shifting 1 by the layer index makes a one-bit mask, so only that layer is drawn.
				cameraShadowposition.cullingMask = 1 << LayerMask.NameToLayer(LayerType.LAYER_MAINROLE);
				cameraTexture = RenderTexture.GetTemporary(512, 512, 24, RenderTextureFormat.ARGB32);
				cameraShadowposition.transform.rotation = Quaternion.Euler(new Vector3(50f, 10.0f, -3.3f));
				cameraShadowposition.targetTexture = cameraTexture;
                cameraShadowposition.clearFlags = CameraClearFlags.SolidColor;
                cameraShadowposition.backgroundColor = Color.clear;
				cameraShadowposition.farClipPlane = 100;
				cameraShadowposition.nearClipPlane = -100;
				cameraShadowposition.depth = 3;
				cameraShadowposition.fieldOfView = 40;
				cameraShadowposition.orthographicSize = 4;
				cameraShadowposition.orthographic = true;

				Follow follow = cameraShadow.AddComponent<Follow>();
			
				follow.followx = -1.03f;
				follow.followy = 9.75f;
				follow.followz = -7.0f;
				follow.follows = hero.transform;

				GameObject shadowplane = GameObject.CreatePrimitive(PrimitiveType.Plane);
				shadowplane.transform.parent = shadow.transform;
				shadowplane.name = "shadowplane";
				shadowplane.GetComponent<MeshCollider>().enabled = false;
				shadowplane.transform.localScale = new Vector3(0.82f, 1, 1);

				// Reuses the variable; the plane gets its own Follow and offsets toward the same
				// hero.
				follow = shadowplane.AddComponent<Follow>();
				follow.follows = hero.transform;
				follow.followx = 0.8f;
				follow.followy = 0;
				follow.followz = 0.83f;
				follow.follows = hero.transform;
				shadowplane.transform.rotation = Quaternion.Euler(new Vector3(0f, -145f, 0f));
			}
		}

	}
}

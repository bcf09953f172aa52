/*
 * Forces one render queue value onto materials every frame, in the editor as well as in play. With
 * isNeedRender set, it caches all child renderers at Start, and it does the same whenever
 * UpdateRenderArr is called. Otherwise it handles only this object's own renderer. Because
 * sharedMaterial is written, every object using that material gets the value.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SZUIRenderQueue : MonoBehaviour
{
		public int renderQueue = 3000;
		public bool runOnlyOnce;
		public bool isNeedRender;
		private Renderer[] allRender = null;
		// Use this for initialization
		void Start ()
		{
				if (isNeedRender) {
						UpdateRenderArr ();
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (allRender != null) {
						foreach (Renderer each in allRender) {
								if (each != null && each.sharedMaterial != null) {
										// A child without a sharedMaterial is skipped, as in the
										// own-renderer branch.
										each.sharedMaterial.renderQueue = renderQueue;
								}	
						}
				} else {
						if (renderer != null) {
								if (renderer.sharedMaterial != null) {
										renderer.sharedMaterial.renderQueue = renderQueue;
								}
						}
				}
				
				// Stops after the first play-mode frame. In edit mode it keeps running.
				if (runOnlyOnce && Application.isPlaying)
						enabled = false;
		}
		
		public void UpdateRenderArr ()
		{
				allRender = this.gameObject.GetComponentsInChildren<Renderer> ();
		}
}

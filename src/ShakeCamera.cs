/*
 * Coroutine that shifts the camera viewport randomly every frame for the given time, then restores
 * a full-screen rect. The caller must run it with StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class ShakeCamera
{
		//抖动屏幕相机
		// time为晃动时间，range为晃动幅度，delta为震动频率，一般取30左右每秒，也就是0.3一个晃动  
		public static IEnumerator ShakeMyCamera (Camera cam, float time, float range, float delta)
		{
				float countTime = 0;
		
				while (countTime < time) {
						countTime += Time.deltaTime;    
			 
						// Each offset lies between -range and range.
						cam.rect = new Rect (range * (-1.0f + 2.0f * Random.value), range * (-1.0f + 2.0f * Random.value), 1, 1);
						yield return null;
				}
				yield return null;
				// Restored one frame after the loop ends, always to (0, 0, 1, 1).
				cam.rect = new Rect (0, 0, 1, 1);
		}
}

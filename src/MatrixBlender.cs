/*
 * Animates the attached camera's projection matrix from its current value to a target over a given
 * time, blending every entry linearly.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Camera))]
public class MatrixBlender : MonoBehaviour {
	
	IEnumerator LerpFromTo (Matrix4x4 src, Matrix4x4 dest, float duration) {
		float startTime = Time.time;
		// Runs once per frame; the final assignment after the loop sets the exact destination,
		// because the last step inside stops short of 1.
		while ( Time.time - startTime < duration ) {
			camera.projectionMatrix = MatrixLerp (
				src, dest, (Time.time - startTime) / duration);
			yield return 1;
		}
		camera.projectionMatrix = dest;
	}

	public static Matrix4x4 MatrixLerp (Matrix4x4 src, Matrix4x4 dest, float time) {
		Matrix4x4 m = new Matrix4x4();
		for ( int i = 0; i < 16; ++i ) {
			m[i] = Mathf.Lerp(src[i], dest[i], time);
		}
		return m;
	}
	
	public Coroutine BlendToMatrix (Matrix4x4 targetMatrix, float duration) {
		// Stops any running blend so two coroutines never write the matrix at once; the new blend
		// starts from wherever the old one stopped.
		StopAllCoroutines();
		return StartCoroutine( LerpFromTo(camera.projectionMatrix, targetMatrix, duration) );
	}
}

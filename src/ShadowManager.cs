/*
 * Keeps shadows in two parallel lists, with a target and its shadow at the same index. LateUpdate
 * runs after the targets have moved and places each shadow under its target, just above y 0. A
 * destroyed target compares equal to null in Unity. Its shadow is then destroyed and the pair
 * removed, walking backwards so RemoveAt skips nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shadows on the ground under their targets; a shadow goes with its target.
/// </summary>
public class ShadowManager : MonoBehaviour {

	private static List<Transform> mListTarget = new List<Transform>();
	private static List<GameObject> mListShadow = new List<GameObject>();

	void Awake() {
		mListTarget.Clear();
		mListShadow.Clear();
	}

	public static GameObject Create( Transform target ) {
		GameObject obj = new GameObject( "Shadow" );
		mListTarget.Add( target );
		mListShadow.Add( obj );
		Follow( target, obj );
		return obj;
	}

	private static void Follow( Transform target, GameObject shadow ) {
		Vector3 pos = target.position;
		shadow.transform.position = new Vector3( pos.x, 0.01f, pos.z );
	}

	void LateUpdate() {
		for( int i = mListTarget.Count - 1; 0 <= i; i-- ) {
			if( mListTarget[i] == null ) {
				Destroy( mListShadow[i] );
				mListTarget.RemoveAt( i );
				mListShadow.RemoveAt( i );
			} else {
				Follow( mListTarget[i], mListShadow[i] );
			}
		}
	}
}

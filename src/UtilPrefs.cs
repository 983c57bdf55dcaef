using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// PlayerPrefs for bools and int lists.
/// </summary>
public class UtilPrefs {

	public static void SetBool( string key, bool value ) {
		PlayerPrefs.SetInt( key, value ? 1 : 0 );
	}

	public static bool GetBool( string key, bool defaultValue ) {
		return PlayerPrefs.GetInt( key, defaultValue ? 1 : 0 ) != 0;
	}

	public static void SetIntArray( string key, List<int> list ) {
		PlayerPrefs.SetString( key, string.Join( ",", list ) );
	}

	/// <summary>The list is left as it is when the key is missing.</summary>
	public static void GetIntArray( string key, List<int> list ) {
		if( !PlayerPrefs.HasKey( key ) ) {
			return;
		}
		string[] values = PlayerPrefs.GetString( key ).Split( ',' );
		for( int i = 0; i < list.Count && i < values.Length; i++ ) {
			list[i] = int.Parse( values[i] );
		}
	}
}

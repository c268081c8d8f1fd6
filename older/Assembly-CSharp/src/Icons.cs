/*
 * Holds a list of textures assigned to this component in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class Icons : MonoBehaviour {
	public List<Texture> icons;
}

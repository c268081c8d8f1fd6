/*
 * Hands the bytes of the assigned TextAsset to a BECode's Load.
 */
using UnityEngine;
using BECodeLib;

public class SavedFile : MonoBehaviour {

	public TextAsset file;

	public void ReadBytes(BECode be) {
		be.Load(file.bytes);
	}
}

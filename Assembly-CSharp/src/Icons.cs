using UnityEngine;
using System.Collections.Generic;
using BECodeLib;

public class Icons : MonoBehaviour {
  // The slots of icons that the editors' buttons use.
  public enum Index {
    /// <summary>
    /// Values start at 3, so Add_Joint is 4 and Load is 10 in icons.
    /// </summary>
    ChangeName = 3, Add_Joint, RemoveJoint, Delete, Play, Add_Animation, Save, Load
  }
  public List< Texture > icons;
}

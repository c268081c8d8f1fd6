using UnityEngine;
using System.Collections.Generic;
using BECodeLib;

public class Icons : MonoBehaviour {
  public List< Texture > icons;
}

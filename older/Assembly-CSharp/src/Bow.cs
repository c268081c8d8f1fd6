/*
 * Weapon with no behaviour beyond the Weapon base class.
 */
using UnityEngine;

public class Bow : Weapon {



}

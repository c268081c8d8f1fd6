/*
 * A Weapon subclass that adds nothing to the inherited Weapon behaviour.
 */
using UnityEngine;

public class Bow : Weapon {
}

/*
 * Adds no members; it only gives PoollableObject a concrete component type.
 */
using UnityEngine;
public class ResetableBubbleScript : PoollableObject {		
}

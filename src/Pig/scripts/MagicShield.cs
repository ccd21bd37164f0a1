using UnityEngine;

// Marks a hero's magic shield.
public class MagicShield : MonoBehaviour {
}

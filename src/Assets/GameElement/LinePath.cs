using UnityEngine;

// marks a creeper path
public class LinePath : MonoBehaviour {
}

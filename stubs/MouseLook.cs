// Stand-in for the Standard Assets MouseLook script: GUI_Menu only turns it on and off.
using UnityEngine;

public class MouseLook : MonoBehaviour {
}

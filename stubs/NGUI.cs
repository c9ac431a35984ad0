// Stand-in for the NGUI UI kit: its two components that this project uses, with only the members it
// reads and writes.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UIButton : MonoBehaviour {
	public Color defaultColor;
}

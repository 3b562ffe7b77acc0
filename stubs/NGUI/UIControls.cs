// Replacement for the NGUI kit: UIButton, UICheckbox and UIAtlas (the scripts call no member of them).
using UnityEngine;

public class UIButton : MonoBehaviour { }

public class UICheckbox : MonoBehaviour { }

public class UIAtlas : MonoBehaviour { }

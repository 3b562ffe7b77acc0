/*
 * Exposes whether the object is held down: pressed follows press and release events and is cleared
 * on every enable, so a press cut off by disabling is not left set.
 */
using UnityEngine;

public class UIButtonTrigger: MonoBehaviour
{
    public bool pressed;
    
    void Start(){
        useGUILayout = false;
    }
    
    void OnPress(bool pressed){
        this.pressed = pressed;
    }
    
    void OnEnable(){
        pressed = false;
    }
}

// Stand-in for NGUI's UIButtonMessage: on its trigger, sends functionName to target (or its own object).
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnPress, OnRelease }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;

    void OnClick()
    {
        if (trigger == Trigger.OnClick) Send();
    }

    void OnPress(bool isPressed)
    {
        if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send();
    }

    void Send()
    {
        if (!enabled || string.IsNullOrEmpty(functionName)) return;
        // A disabled button takes no taps.
        UIButton button = GetComponent<UIButton>();
        if (button != null && !button.isEnabled) return;
        GameObject receiver = target != null ? target : gameObject;
        receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

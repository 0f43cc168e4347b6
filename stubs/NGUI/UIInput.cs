// Stand-in for NGUI's UIInput: keeps the typed text.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public string text = "";

    /// <summary>What the keyboard hands the field (the player's `send NAME OnInput TEXT`): the field's text as typed.</summary>
    void OnInput(string input) { text = input ?? ""; }
}

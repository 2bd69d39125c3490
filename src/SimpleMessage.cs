using System;
using TMPro;
using UnityEngine;

/// <summary>
/// A message window; its OK button calls OkClicked.
/// </summary>
public class SimpleMessage : MonoBehaviour
{
    public TextMeshProUGUI message;
    Action on_closed;

    public void ShowMessage(string text, Action onClosed)
    {
        message.text = text;
        on_closed = onClosed;
        gameObject.SetActive(true);
    }
    public void OkClicked()
    {
        gameObject.SetActive(false);
        if (on_closed != null)
            on_closed();
    }
}

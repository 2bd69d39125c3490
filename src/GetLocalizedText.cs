/*
 * Sets the sibling TextMeshPro text, once at Start, to the text controller's localized value for
 * the key.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[RequireComponent(typeof(TextMeshProUGUI))]
public class GetLocalizedText : MonoBehaviour
{
    [Tooltip("The key that we will use to get the localized text data from our dictionary")]
    public string key;

    private void Start()
    {
        GetComponent<TextMeshProUGUI>().text = Game.Manager.text_data_controller.GetLocalizedValue(key);
    }
}

using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button that shows one answer of a question.
/// </summary>
public abstract class AnswerButton : MonoBehaviour
{
    public AnswerData answer_data;
    public Button button;
    public TextMeshProUGUI answer_text;
    public AudioClip click_sound;

    public void SetButtonData(AnswerData answer)
    {
        answer_data = answer;
        answer_text.text = answer.answer_text;
        button.image.color = Color.white;
        button.interactable = true;
        gameObject.SetActive(true);
    }
    public void DisableButton()
    {
        button.interactable = false;
    }
    public void ButtonInCorrectMode()
    {
        button.image.color = Color.green;
    }
    public void ButtonInWrongMode()
    {
        button.image.color = Color.red;
    }
    public void HideButton()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// The button's click.
    /// </summary>
    public void ButtonClicked()
    {
        PlayOnClickSound();
        OnButtonClicked();
    }
    protected virtual void PlayOnClickSound()
    {
        Game.Manager.audioManager.audio_source.PlayOneShot(click_sound);
    }
    protected abstract void OnButtonClicked();
}

/*
 * Represents one row in the profile list. Init stores the profile and collaborators, shows the
 * profile's name and hooks the button's click to Selected, which activates the profile through
 * AccountSystem and toggles the dropdown. Deleted forwards removal to AccountSystem; no listener
 * is added for it here. OnDestroy removes the click listener added in Init.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SpecifiedAccount : MonoBehaviour
{
    public TextMeshProUGUI textMesh;
    public AccountData myAccountData;
    public Button selectButton;
    public Button deleteButton;

    AccountSystem _accountSystem;

    LessonsLoader _lessonsLoader;

    CustomDropdown _dropDown;

    private void Awake()
    {
        selectButton = GetComponent<Button>();
    }

    private void Start()
    {
    }

    public void Init(LessonsLoader lessonsLoader, AccountData account, AccountSystem accountSystem, CustomDropdown dropdown)
    {
        myAccountData = account;
        textMesh.text = myAccountData.accountName;
        _accountSystem = accountSystem;
        _lessonsLoader = lessonsLoader;
        _dropDown = dropdown;
        selectButton.onClick.AddListener(Selected);
    }

    public void Selected()
    {
        _accountSystem.ActivateAccount(myAccountData);
        _dropDown.DropDownPressed();
    }

    public void Deleted()
    {
        _accountSystem.DeleteAccount(myAccountData);
    }

    private void OnDestroy()
    {
        selectButton.onClick.RemoveListener(Selected);
    }
}

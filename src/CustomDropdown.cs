using UnityEngine;

public class CustomDropdown : MonoBehaviour
{
    public GameObject dropdownList;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Uses activeInHierarchy, so the list reads as closed while any parent is hidden.
    /// </summary>
    public void DropDownPressed()
    {
        dropdownList.SetActive(!dropdownList.activeInHierarchy);
    }
}

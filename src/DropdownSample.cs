/*
 * Shows both dropdowns' selected indices in the text label when the button is clicked.
 */
using TMPro;
using UnityEngine;

public class DropdownSample : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text = null;
    [SerializeField] private TMP_Dropdown dropdownWithoutPlaceholder = null;
    [SerializeField] private TMP_Dropdown dropdownWithPlaceholder = null;

    public void OnButtonClick ()
    {
        // Only the placeholder dropdown is tested; a value of -1 there counts as no selection and
        // shows the error instead.
        this.text.text = this.dropdownWithPlaceholder.value > -1
            ? "Selected values:\n" + this.dropdownWithoutPlaceholder.value + " - " + this.dropdownWithPlaceholder.value
            : "Error: Please make a selection";
    }
}

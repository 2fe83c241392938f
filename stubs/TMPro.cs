// Stand-in for TextMeshPro (TMPro), not its code: the text, the dropdown's value and the input
// validator's contract that its example scripts use. Nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
    }

    /// <summary>value is the chosen option's index; -1 while a placeholder shows no selection.</summary>
    public class TMP_Dropdown : Component
    {
        public int value;
    }

    /// <summary>An input field passes each typed character here; the validator edits the text and caret itself.</summary>
    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}

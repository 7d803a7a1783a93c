// Stand-in for TextMesh Pro, which no registry serves: the text fields that the game's scripts set.
using UnityEngine;

namespace TMPro
{
    public class TMP_InputField : Behaviour
    {
        public string text = "";
    }

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }
}

/*
 * Exposes one public UI Text field and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextMessageUI : MonoBehaviour {
    public Text text;
}

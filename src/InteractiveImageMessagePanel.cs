using TMPro;
using UnityEngine;

/// <summary>
/// Shows the message of the item just dropped. It starts hidden, and with showSeconds above zero
/// it hides itself again after that time; otherwise the message stays until the next one.
/// </summary>
public class InteractiveImageMessagePanel : MonoBehaviour
{
    [System.Serializable]
    public class Settings
    {
        public float showSeconds;
    }

    public TextMeshProUGUI messageText;

    private Settings settings = new Settings();
    private float hideTime; //zero while no timed message is shown

    public void Init(Settings settings)
    {
        this.settings = settings;
        gameObject.SetActive(false);
    }

    public void ShowMessage(string message)
    {
        messageText.text = message;
        gameObject.SetActive(true);

        hideTime = settings.showSeconds > 0 ? Time.time + settings.showSeconds : 0;
    }

    void Update()
    {
        if (hideTime > 0 && Time.time >= hideTime)
        {
            hideTime = 0;
            gameObject.SetActive(false);
        }
    }
}

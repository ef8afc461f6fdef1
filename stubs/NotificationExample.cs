// Stand-in for the UI package's notification popup: shows a title, a message and one of its icons.
using UnityEngine;
using UnityEngine.UI;

public class NotificationExample : MonoBehaviour
{
    public GameObject panel;
    public Text title;
    public Text message;
    public Image icon;
    public Sprite[] icons;

    public void ShowNotification(string titleText, string messageText, int iconNumber)
    {
        title.text = titleText;
        message.text = messageText;
        icon.sprite = icons[iconNumber];
        panel.SetActive(true);
    }
}

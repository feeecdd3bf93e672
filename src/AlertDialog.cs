using UnityEngine;

/// <summary>
/// Dialog made by GameManager.showAlert: shows AlertMessage in its label; a tap closes it.
/// </summary>
public class AlertDialog : MonoBehaviour
{
    public static string AlertMessage = string.Empty;

    void Start()
    {
        GetComponentInChildren<UILabel>().text = AlertMessage;
    }

    void OnClick()
    {
        Destroy(gameObject);
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One board; its Yes and No buttons call OnClickYes and OnClickNo.
/// </summary>
public class TWBoard : MonoBehaviour
{
    public delegate void yes();
    public Text TITLE, MESSAGE;
    public yes YES;

    public void OnClickYes()
    {
        if (YES != null)
        {
            YES();
        }
        Destroy(gameObject);
    }

    public void OnClickNo()
    {
        Destroy(gameObject);
    }
}

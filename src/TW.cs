using UnityEngine;

/// <summary>
/// The game's board manager: each Add shows a board made from the BOARD prefab.
/// </summary>
public class TW : MonoBehaviour
{
    public static TW I;
    public GameObject BOARD;

    void Awake()
    {
        I = this;
    }

    /// <summary>
    /// A board with Yes and No: Yes runs on_yes, both close it.
    /// </summary>
    public void AddWarningYN(string title, string message, TWBoard.yes on_yes)
    {
        AddBoard(title, message).YES = on_yes;
    }

    public void AddLoseSimple(int coin, int best, int total)
    {
        AddBoard("LOSE", "Coins " + coin + "  Best " + best + "  Total " + total);
    }

    TWBoard AddBoard(string title, string message)
    {
        GameObject g = Instantiate(BOARD) as GameObject;
        g.transform.SetParent(transform);
        TWBoard board = g.GetComponent<TWBoard>();
        board.TITLE.text = title;
        board.MESSAGE.text = message;
        return board;
    }
}

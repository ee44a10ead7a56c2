// Stand-in for the NGUI widgets the game's scripts use: labels, sprites, image buttons and a font
// that wraps text. A touch reaches a button through Engine.Click, only while its collider is enabled.
using System.Collections.Generic;
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
}

public class UILabel : MonoBehaviour
{
    public string text = "";
    public UIFont font;
    public UIFont.SymbolStyle symbolStyle;
    public int lineWidth;
    public int lineHeight;
    public int maxLineCount;
    public Transform cachedTransform { get { return transform; } }
}

public class UIFont : MonoBehaviour
{
    public enum SymbolStyle { None }

    /// <summary>
    /// Wraps the text at word boundaries to lines of at most width characters and at most lines lines
    /// (0: any number); true when all of it fits.
    /// </summary>
    public bool WrapText(string text, out string finalText, float width, float height, int lines, bool encoding, SymbolStyle symbolStyle)
    {
        List<string> result = new List<string>();
        string line = "";
        foreach (string word in text.Split(' '))
        {
            if (line.Length > 0 && line.Length + 1 + word.Length > width)
            {
                result.Add(line);
                line = word;
            }
            else line = line.Length > 0 ? line + " " + word : word;
        }
        result.Add(line);
        bool fits = lines <= 0 || result.Count <= lines;
        finalText = string.Join("\n", fits ? result : result.GetRange(0, lines));
        return fits;
    }
}

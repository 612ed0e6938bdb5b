/*
 * Reveals a colour-tagged string on the UILabel of the same GameObject one character per frame,
 * appending a complete [RRGGBB] or [-] tag in one step so the label never shows half a tag.
 */
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class TypeWriteTest : MonoBehaviour
{
	void Start () 
    {
        string text = "ほげ[FF0000]ほげ[-]ほげ";
        this.StartCoroutine(this.textWriter(text));

	}

    IEnumerator textWriter(string text) {
        int len = 0;
        StringBuilder sb = new StringBuilder();
        UILabel label = this.GetComponent<UILabel>();
        label.text = sb.ToString();
        // Matches only eight-character colour tags in uppercase hexadecimal.
        Regex r = new Regex("^\\[[0-9A-F]{6}\\]$");
        // The first frame shows the empty label.
        yield return null;
        while (len < text.Length)
        {
            string txt = text.Substring(len, 1);
            // In the sample text, at len 2 the three characters "[FF" are not "[-]", so the
            // eight-character "[FF0000]" is tested, matched and appended, len becomes 10, and the
            // character at index 10 is appended in the same frame.
            if (txt == "[")
            {
                if(len + 3 < text.Length){
                    txt = text.Substring(len, 3);
                    if (txt == "[-]")
                    {
                        sb.Append(txt);
                        len += 3;

                    }
                    else if(len + 8 < text.Length)
                    {
                        txt = text.Substring(len, 8);
                        if (r.IsMatch(txt))
                        {
                            sb.Append(txt);
                            len += 8;
                        }
                    }
                }
                if (len >= text.Length)
                {
                    break;
                }
            }
            sb.Append(text.Substring(len, 1));
            label.text = sb.ToString();
            len += 1;
            yield return null;
        }
        yield return null;
    }

}

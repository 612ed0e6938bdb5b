/*
 * A serializable tagged value: useType selects which of f, i or s carries the value, the copy
 * constructor duplicates all four fields, and ToString prints only the selected one.
 */
using System;

[Serializable]
public class CT_ArgItem
{
    public CT_ARGTYPE useType;
    public float f;
    public int i;
    public string s;

	/// <summary>
	/// A new item is a FLOAT holding 1.
	/// </summary>
	public CT_ArgItem() {
        useType = CT_ARGTYPE.FLOAT;
        f = 1.0f;
    }

    public CT_ArgItem(CT_ArgItem a)
    {
        useType = a.useType;
        f = a.f;
        i = a.i;
        s = a.s != null ? new String(a.s.ToCharArray()) : null;
    }

    public override string ToString()
    {
        switch( useType )
        {
            case CT_ARGTYPE.FLOAT:
                return f.ToString();
            case CT_ARGTYPE.INT:
                return i.ToString();
            case CT_ARGTYPE.STRING:
                return s;
            // Any other type value prints "?".
            default:
                return "?";
        }
    }
}

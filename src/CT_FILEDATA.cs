/*
 * A named file of camera setups with a description. The copy constructor copies both strings and
 * builds a new CT_CameraRawData for each list entry, so editing the copy's entries leaves the
 * source's entries unchanged.
 */
using System.Collections.Generic;

[System.Serializable]
public class CT_FILEDATA
{
    public string filename;
    public string discription;
    public List<CT_CameraRawData> list;

    public CT_FILEDATA()
    {
        discription = "説明用";
        filename = "SQTEST";
        list = new List<CT_CameraRawData>();
    }

    public CT_FILEDATA(CT_FILEDATA d)
    {
        filename = new string(d.filename.ToCharArray());
        discription = new string(d.discription.ToCharArray());

        list = new List<CT_CameraRawData>();
        foreach (var data in d.list)
        {
            var n = new CT_CameraRawData(data);
            list.Add(n);
        }
    }
}

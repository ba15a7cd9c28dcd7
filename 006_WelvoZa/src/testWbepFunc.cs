/*
 * On Start, decodes the assigned WebP TextAsset through GlobalUtility into a sprite for this
 * object's Image; Object2Bytestest serializes an object to bytes with BinaryFormatter.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

public class testWbepFunc : MonoBehaviour
{
    public UnityEngine.Object WebpAsset;
    public TextAsset WebppAsset;

    // Start is called before the first frame update
    void Start()
    {
        // A failed decode returns null, leaving the Image without a sprite.
        GetComponent<Image>().sprite= Singleton<GlobalUtility>.Instance.getCustomTextureFromWebp(WebppAsset);
    }

    public static byte[] Object2Bytestest(System.Object obj)
    {
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        System.Runtime.Serialization.IFormatter iFormatter =
                           new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

        // BinaryFormatter throws for types not marked serializable.
        iFormatter.Serialize(ms, obj);

        byte[] byteData = ms.ToArray();
        ms.Close();

        return byteData;
    }
}

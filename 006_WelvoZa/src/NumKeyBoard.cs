/*
 * Gives on-screen keyboard keys their visual feedback; it handles no text input. Each pointer
 * handler checks keyType and either swaps sprites loaded from Resources or toggles named child
 * objects. Hover puts a highlight sprite on the key's own Image and exit restores the normal one,
 * and normal keys also tint their first child's Text. Enter and Back swap their icon child between
 * the _01 and _02 sprites, and CapsLock shows its "up" child only while held. The code expects
 * children named "lower", "up", "enter" or "delete" to match the key type.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NumKeyBoard : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Selects which branch of each handler runs; values other than CapsLock, Enter, Back and
    /// normal match no branch and get no feedback.
    /// </summary>
    public KeyType keyType;
    private string texts;

    public void OnPointerDown(PointerEventData eventData)
    {
        // Swaps the lowercase child for the uppercase one only while pressed; OnPointerUp swaps
        // them back.
        if (keyType == KeyType.CapsLock)
        {
            transform.Find("lower").gameObject.SetActive(false);
            transform.Find("up").gameObject.SetActive(true);
        }

        // Press sets the same _02 icon that hover sets, so pressing a hovered key leaves its look
        // unchanged.
        if (keyType == KeyType.Enter)
        {
            transform.Find("enter").GetComponent<Image>().sprite = Resources.Load<Sprite>("UIImage/KeyBoard/icon_ok_02");
        }

        if (keyType == KeyType.Back)
        {
            transform.Find("delete").GetComponent<Image>().sprite = Resources.Load<Sprite>("UIImage/KeyBoard/icon_del_02");
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (keyType == KeyType.Back)
        {
            transform.Find("delete").GetComponent<Image>().sprite = Resources.Load<Sprite>("UIImage/KeyBoard/icon_del_02");
            transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIImage/KeyBoard/keyHighlight");
            return;
        }

        if (keyType == KeyType.Enter)
        {
            transform.Find("enter").GetComponent<Image>().sprite = Resources.Load<Sprite>("UIImage/KeyBoard/icon_ok_02");
            transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIImage/KeyBoard/keyHighlight");
            return;
        }

        if (keyType == KeyType.normal)
        {
            // Only tints when the first child has a Text; GetChild(0) itself still needs the key
            // to have at least one child.
            if (transform.GetChild(0).GetComponent<Text>())
                transform.GetChild(0).GetComponent<Text>().color = new Color(34 / 255f, 170 / 255f, 247 / 255f);
            transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIImage/KeyBoard/keyHighlight");
            return;
        }

        if (keyType == KeyType.CapsLock)
        {
            transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIImage/KeyBoard/keyHighlight");
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Undoes OnPointerEnter for each key type: the _01 icon and the normal background come
        // back.
        if (keyType == KeyType.Back)
        {
            transform.Find("delete").GetComponent<Image>().sprite = Resources.Load<Sprite>("UIImage/KeyBoard/icon_del_01");
            transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIImage/KeyBoard/keynoraml");
            return;
        }

        if (keyType == KeyType.Enter)
        {
            transform.Find("enter").GetComponent<Image>().sprite = Resources.Load<Sprite>("UIImage/KeyBoard/icon_ok_01");
            transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIImage/KeyBoard/keynoraml");

            return;
        }

        if (keyType == KeyType.normal)
        {
            if (transform.GetChild(0).GetComponent<Text>())
                transform.GetChild(0).GetComponent<Text>().color = Color.white;
            transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIImage/KeyBoard/keynoraml");
            return;
        }

        if (keyType == KeyType.CapsLock)
        {
            transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIImage/KeyBoard/keynoraml");
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (keyType == KeyType.CapsLock)
        {
            transform.Find("lower").gameObject.SetActive(true);
            transform.Find("up").gameObject.SetActive(false);
        }

        // Release restores the _01 icon even while the pointer is still over the key, but the
        // background stays highlighted until the pointer exits.
        if (keyType == KeyType.Enter)
        {
            transform.Find("enter").GetComponent<Image>().sprite = Resources.Load<Sprite>("UIImage/KeyBoard/icon_ok_01");
        }

        if (keyType == KeyType.Back)
        {
            transform.Find("delete").GetComponent<Image>().sprite = Resources.Load<Sprite>("UIImage/KeyBoard/icon_del_01");
        }
    }
}

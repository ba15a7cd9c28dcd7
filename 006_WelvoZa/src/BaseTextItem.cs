using System;
using UnityEngine;
using UnityEngine.UI;

public class BaseTextItem : MonoBehaviour
    {
        public Text textFild;
        public Image imageBg;
        public Action<string> clickAction;
        public Action<string> deleteAction;
        /// <summary>
        /// Empty in this class, so on a plain BaseTextItem the text and both actions stay unset.
        /// </summary>
        public virtual void SetDate(string str, Action<string> clickaction, Action<string> deleteaction)
        {
        }

        /// <summary>
        /// For items whose click hands on the page and page size too; empty in this class.
        /// </summary>
        public virtual void SetDate(string str, Action<string, string, int> clickaction, Action<string, string> deleteaction)
        {
        }

    }

/*
 * Label presenter that stores its model, passes the model's label list to the base SetData and
 * shows the resulting title, falling back to the component name when there is no title.
 */
using UnityEngine;
using UnityEngine.UI;
using WelvoZa;

public class Label09 : SingleItemCompPresenter<ExtraDataModel.Label> {
    public Image backgroud;
    public Text title;
    public override void SetCompData(ComponentModel compData) {
        CompData = compData;
        SetData(compData.extraDataModel.labels);
        
        if (Data == null || Data?.title == null)
        {
        	title.text = compData.name;
            return;
        }
        
        title.text = Data.title;
    }
}

/*
 * A picker layout group that holds the Transform where ZoomPickerItem parents its zoom copies;
 * leaving it null disables them.
 */
using UnityEngine;

namespace Picker
{
    [AddComponentMenu("UI/Picker/ZoomPickerLayoutGroup", 1010)]
    [DisallowMultipleComponent]
    public class ZoomPickerLayoutGroup : PickerLayoutGroup
    {
        //Zoomしたものを置く場所。例えばItemを台にのっけて持ち上げたようにしたい場合は
        //台を作ってTransformをここに指定する。これをしないと
        //粗いドット絵がZoomした場合、拡大描画した箇所で線が見えてしまう。
        public Transform zoomItemParent;
    }
}

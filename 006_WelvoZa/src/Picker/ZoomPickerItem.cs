/*
 * A picker item that, in play mode, duplicates every Graphic under zoomItem into the zoom layer
 * named by the parent ZoomPickerLayoutGroup, linking each source to its copy through a
 * ZoomItemEffect. Copies are built on Awake and rebuilt whenever the item moves to a new parent.
 * The old copies are destroyed just before the parent changes, and Setup runs again afterwards
 * against the new parent's layer. zoomGraphicList tracks the copies so they can be torn down.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Picker
{
    [AddComponentMenu("UI/Picker/ZoomPickerItem", 1011)]
    [DisallowMultipleComponent]
    public class ZoomPickerItem : PickerItem
    {
        //zoomItemの"zoom値"をもったゲームオブジェクト
        public Transform zoomItem;
        private List<ZoomGraphic> zoomGraphicList = new List<ZoomGraphic>();

        protected override void Awake()
        {
            base.Awake();
            // Outside play mode no copies are made.
            if (Application.isPlaying)
            {
                Setup();
            }
        }

        protected override void OnBeforeTransformParentChanged()
        {
            base.OnBeforeTransformParentChanged();

            // Runs before the reparent so that the Setup afterwards does not stack a second set of
            // copies on the first.
            for (int i = 0; i < zoomGraphicList.Count; ++i)
            {
                zoomGraphicList[i].Destroy();
            }
            zoomGraphicList.Clear();
        }

        protected override void OnTransformParentChanged()
        {
            base.OnTransformParentChanged();
            if (Application.isPlaying)
            {
                Setup();
            }
        }

        protected void Setup()
        {
            // Any missing link leaves the item without copies: no parent, a parent without the
            // layout group, or no zoomItemParent.
            if(transform.parent == null)
            {
                return;
            }
            var layout = transform.parent.GetComponent<ZoomPickerLayoutGroup>();
            if (layout == null)
            {
                return;
            }
            var zoomItemLayer = layout.zoomItemParent;
            if(zoomItemLayer == null)
            {
                return;
            }

            if (zoomItem != null)
            {
                //依存するUI.Graphicの子だったら複製
                var graphics = zoomItem.GetComponentsInChildren<Graphic>(true);
                // The search includes zoomItem itself and inactive children; for example, an Image
                // with one Text child yields two copies.
                foreach (var graphic in graphics)
                {
                    SetupZoomGraphic(graphic, zoomItemLayer);
                }
            }
        }

        void SetupZoomGraphic(Graphic graphic, Transform zoomItemParent)
        {
            // An effect already on the graphic, such as one left from an earlier Setup, is reused
            // rather than duplicated.
            var zoomItemEffect = graphic.GetComponent<ZoomItemEffect>();
            if(zoomItemEffect == null)
            {
                zoomItemEffect = graphic.gameObject.AddComponent<ZoomItemEffect>();
            }

            var zoomGraphicObject = new GameObject(graphic.name + "(ZoomItemGraphic)");
            zoomGraphicObject.transform.SetParent(zoomItemParent);
            var syncGraphic = zoomGraphicObject.AddComponent<SyncGraphic>();
            syncGraphic.Setup(graphic);
            zoomItemEffect.Setup(graphic, syncGraphic);

            zoomGraphicList.Add(new ZoomGraphic()
            {
                zoomItemEffect = zoomItemEffect,
                graphic = syncGraphic
            });
        }

        class ZoomGraphic
        {
            public ZoomItemEffect zoomItemEffect;
            public SyncGraphic graphic;

            public bool IsEnabled()
            {
                return zoomItemEffect != null && graphic != null;
            }

            /// <summary>
            /// Takes down the copy's whole GameObject. The effect on the source graphic stays, and
            /// the next Setup reuses it for the new copy.
            /// </summary>
            public void Destroy()
            {
                Util.DestroyObject(graphic.gameObject);
            }
        }
    }
}
